using GenICamDriverModule.Holders;
using GenICamModuleSdk.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace GenICamDriverModule.Module
{
    /// <summary>
    /// Makes the controller of each camera the platform connects, and keeps it under the camera's
    /// electronic id for the widgets. The platform then connects it with the address the Ethernet
    /// search found.
    /// </summary>
    public class GenICamDeviceControllerResolver : IDeviceControllerResolver
    {
        [Dependency]
        public IGenICamDeviceControllerHolder ControllerHolder { private get; set; }

        public ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId electronicId,
            EConnectionType connectionType)
        {
            var controller = new GenICamDeviceController(electronicProperties);
            ControllerHolder.Register(electronicId, controller);
            return controller;
        }

        public ISpecificDeviceController Get(EntityId electronicId)
        {
            return ControllerHolder.GetController(electronicId);
        }

        public void Unregister(EntityId electronicId)
        {
            ControllerHolder.Unregister(electronicId);
        }
    }
}
