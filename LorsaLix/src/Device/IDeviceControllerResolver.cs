using LorsaLix.Dtos;

namespace LorsaLix.Device
{
    /// <summary>
    /// A module's factory and registry of its device controllers, one per connected electronic.
    /// </summary>
    public interface IDeviceControllerResolver
    {
        ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId electronicId, EConnectionType connectionType);

        /// <summary>
        /// Null when no controller is registered under the id.
        /// </summary>
        ISpecificDeviceController Get(EntityId electronicId);

        void Unregister(EntityId electronicId);
    }
}
