using GeneralModuleCore.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;
using MrE2Module.Device;
using MrE2Module.Holders;
using MrE2ModuleSdk.Device;
using OptoProductUtils.Module;
using Unity;
using Unity.Resolution;

namespace MrE2Module.Module
{
    /// <summary>
    /// Builds the controller of each MR-E-2 the platform connects and keeps it under the
    /// electronic's id for the widgets.
    /// </summary>
    public class MrE2ForMr15Dash30DeviceControllerResolver : IDeviceControllerResolver
    {
        [Dependency]
        public IContextResolver Resolver { private get; set; }

        [Dependency]
        public IMrE2ForMr15Dash30DeviceControllerHolder ProductControllersHolder { private get; set; }

        public ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId id,
            EConnectionType connectionType)
        {
            // The platform hands the port to Connect after this. Without one here, the controller
            // skips its probe for the mirror; AssignProducts after Connect reads it.
            IDevicePort port = null;

            // The override names must match MrE2ForMr15Dash30InterceptorController's constructor.
            // The per-resolve lifetime gives each call a fresh controller.
            var controller = Resolver.Resolve<IMrE2ForMr15Dash30InterceptorController>(
                new ParameterOverride("electronicsType", electronicProperties),
                new ParameterOverride("port", port)
            );

            ProductControllersHolder.Register(id,
                new DeviceDto<IMrE2ForMr15Dash30DeviceController>(port, controller));

            return controller;
        }

        public ISpecificDeviceController Get(EntityId electronicId)
        {
            // Null for an id that was never registered or was unregistered.
            return ProductControllersHolder.Get(electronicId)?.Controller;
        }

        public void Unregister(EntityId electronicId)
        {
            ProductControllersHolder.Unregister(electronicId);
        }
    }
}
