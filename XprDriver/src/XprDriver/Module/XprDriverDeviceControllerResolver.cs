/*
 * Creates one XprDriver controller per electronics id through the container, then records it with
 * its port in the controller holder. Later calls look up, list or remove those entries, and Get
 * returns a controller only for ids registered earlier.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralModuleCore.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;
using Unity.Resolution;
using XprDriver.Device;
using XprDriver.Holders;
using XprDriverModuleSdk.Device;

namespace XprDriver.Module
{
    public class XprDriverDeviceControllerResolver : IDeviceControllerResolver
    {
        [Dependency]
        public IContextResolver Resolver { private get; set; }

        [Dependency]
        public IXprDriverDeviceControllerHolder ProductControllersHolder { private get; set; }

        public ISpecificDeviceController Resolve(ElectronicProperties electronicProperties, EntityId id,
            EConnectionType connectionType)
        {
            // The platform hands the port to Connect after this; without one here, the controller
            // does not connect on its own when built.
            IDevicePort port = null;

            // Each call builds a new wrapper because the registration uses a per-resolve lifetime.
            // The override names must match the wrapper's constructor parameters.
            var controller = Resolver.Resolve<IXprDriverInterceptorController>(
                new ParameterOverride("electronicsType", electronicProperties),
                new ParameterOverride("port", port)
            );

            // The entry stores the null port from above next to the controller, so GetAllPorts
            // lists null for entries registered here.
            ProductControllersHolder.Register(id,
                new DeviceDto<IXprDriverDeviceController>(port, controller));

            return controller;
        }

        public ISpecificDeviceController Get(EntityId electronicId)
        {
            // The null-conditional yields null instead of throwing when the holder gives back no
            // entry for the id.
            return ProductControllersHolder.Get(electronicId)?.Controller;
        }

        public List<IDevicePort> GetAllPorts()
        {
            return ProductControllersHolder.GetAll()
                .Select(productControllerHolderItem => productControllerHolderItem.DevicePort).ToList();
        }

        public void UnregisterAll()
        {
            ProductControllersHolder.UnregisterAll();
        }

        public void Unregister(EntityId electronicId)
        {
            ProductControllersHolder.Unregister(electronicId);
        }
    }
}
