/*
 * Holds one electronic item's identity, properties, setup flag and required devices, plus a
 * mutable error type. Equality and hashing use only Id.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Dtos
{
    public class ElectronicItemState : AbstractCopy<ElectronicItemState>
    {
        /// <summary>
        /// A static counter shared by every instance of this class and used for ids built from a
        /// name. It is not shared with ProductItemState's own counter.
        /// </summary>
        private static long _counter = 1;

        /// <summary>
        /// The chained constructor runs first with the current counter value, then the body
        /// increments it. The first named item gets id 1 and the next gets 2.
        /// </summary>
        public ElectronicItemState([NotNull] string name, ElectronicProperties properties,
            List<EntityId> requiredDevices = null, bool isSetup = false) :
            this(new EntityId(_counter, name), properties, requiredDevices, isSetup)
        {
            _counter++;
        }

        public ElectronicItemState([NotNull] EntityId id, ElectronicProperties properties, List<EntityId> requiredDevices = null, bool isSetup = false)
        {
            Id = id;
            Properties = properties;
            RequiredDevices = requiredDevices;
            IsSetup = isSetup;
            // Every new state starts with no error, whatever the caller passes.
            ErrorType = EDeviceErrorType.None;
        }

        public EDeviceErrorType ErrorType { get; set; }

        public EntityId Id { get; }

        public ElectronicProperties Properties { get; }

        public bool IsSetup { get; }
        
        public List<EntityId> RequiredDevices { get; }
        
        /// <summary>
        /// Two states with equal Id are equal even if their properties or error type differ.
        /// </summary>
        protected bool Equals(ElectronicItemState other)
        {
            return Equals(Id, other.Id);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Exact-type comparison, so an instance of a derived class never equals a base
            // instance.
            if (obj.GetType() != GetType()) return false;
            return Equals((ElectronicItemState) obj);
        }

        /// <summary>
        /// Matches Equals: hashes only Id, and a null Id hashes to 0.
        /// </summary>
        public override int GetHashCode()
        {
            return Id?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            return $"{Id}: {Properties}";
        }
    }
}
