using GardasoftDriverModule.Device;
using GardasoftDriverModule.Holders;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;
using Unity.Resolution;

namespace GardasoftDriverModule.Module
{
    /// <summary>
    /// Builds the controller of a Gardasoft-Driver, on a COM port or over Ethernet alike (the
    /// platform connects it afterwards), and keeps it by the electronic's id.
    /// </summary>
    public class GardasoftDriverDeviceControllerResolver : IDeviceControllerResolver
    {
        [Dependency]
        public IContextResolver Resolver { private get; set; }

        [Dependency]
        public IGardasoftDriverDeviceControllerHolder ControllerHolder { private get; set; }

        public ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId electronicId,
            EConnectionType connectionType)
        {
            // "electronicsType" must match the parameter of GardasoftDriverInterceptorController's
            // constructor; the per-resolve lifetime gives each call a new controller.
            var controller = Resolver.Resolve<IGardasoftDriverInterceptorController>(
                new ParameterOverride("electronicsType", electronicProperties));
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
