using LorsaLix.Dtos;

namespace GeneralModuleUi.Dto
{
    /// <summary>
    /// Identity of one widget: its system, the electronic it serves and, for product widgets, the
    /// product. Two ids are equal when these three are, whatever their names.
    /// </summary>
    public class WidgetId
    {
        public WidgetId(EntityId id, EntityId electronicId, EntityId productId, ProductProperties productProperties)
        {
            Id = id;
            ElectronicId = electronicId;
            ProductId = productId;
            ProductProperties = productProperties;
        }

        public EntityId Id { get; }

        public EntityId ElectronicId { get; }

        /// <summary>
        /// Null, as are ProductProperties, for a widget without a product.
        /// </summary>
        public EntityId ProductId { get; }

        public ProductProperties ProductProperties { get; }

        public override bool Equals(object obj)
        {
            return obj is WidgetId other && Equals(Id, other.Id) && Equals(ElectronicId, other.ElectronicId)
                   && Equals(ProductId, other.ProductId);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Id != null ? Id.GetHashCode() : 0;
                hashCode = (hashCode * 397) ^ (ElectronicId != null ? ElectronicId.GetHashCode() : 0);
                return (hashCode * 397) ^ (ProductId != null ? ProductId.GetHashCode() : 0);
            }
        }
    }
}
