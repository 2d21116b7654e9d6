/*
 * Identifies one product item and links it to its electronics by EntityId. Equality and hashing
 * cover all three members.
 */
using JetBrains.Annotations;
using LorsaLix.Dtos;

namespace EvmeVo.Dtos
{
    public class ProductItemState : AbstractCopy<ProductItemState>
    {
        /// <summary>
        /// This class's own static counter, separate from ElectronicItemState's. It feeds the ids
        /// built from a name.
        /// </summary>
        private static long _counter = 1;

        public EntityId Id { get; }

        public EntityId ElectronicsId { get; }

        public ProductProperties Properties { get; }

        /// <summary>
        /// The id takes the counter's current value before the body increments it. The first named
        /// product gets 1, the next 2.
        /// </summary>
        public ProductItemState([NotNull] string name, EntityId electronics, ProductProperties properties) :
            this(new EntityId(_counter, name), electronics, properties)
        {
            _counter++;
        }

        public ProductItemState(EntityId id, EntityId electronics, ProductProperties properties)
        {
            Properties = properties;
            Id = id;
            ElectronicsId = electronics;
        }

        /// <summary>
        /// Unlike ElectronicItemState, equal Ids are not enough: ElectronicsId and Properties must
        /// also be equal.
        /// </summary>
        protected bool Equals(ProductItemState other)
        {
            return Equals(Id, other.Id) && Equals(ElectronicsId, other.ElectronicsId) && Equals(Properties, other.Properties);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals((ProductItemState) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply-by-397 steps wrap on overflow instead of throwing. A
            // null member adds 0.
            unchecked
            {
                var hashCode = (Id != null ? Id.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (ElectronicsId != null ? ElectronicsId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Properties != null ? Properties.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
