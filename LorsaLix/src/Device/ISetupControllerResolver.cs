using System.Collections.Generic;
using LorsaLix.Dtos;

namespace LorsaLix.Device
{
    /// <summary>
    /// A module's registry of setups: one setup is made of the controllers of several connected
    /// electronics.
    /// </summary>
    public interface ISetupControllerResolver
    {
        void Resolve(EntityId setupId, ElectronicProperties electronicProperties, List<EntityId> requiredElectronics, params ISpecificDeviceController[] controllers);

        void Unregister(EntityId setupId);
    }
}
