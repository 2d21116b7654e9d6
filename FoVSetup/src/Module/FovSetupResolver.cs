/*
 * Resolve takes at most one Gardasoft driver, GenICam, MrE2 and ElE4 controller from its
 * arguments, combines the Gardasoft and ElE4 controllers into one lens driver, and asks the
 * container for an intercepted controller built with these values as constructor arguments. The
 * holders are filled by property injection, so the resolver must be created through the container
 * before Resolve is called.
 */
using System.Collections.Generic;
using System.Linq;
using ElE4ModuleSdk.Device;
using FoVSetup.Holders;
using GardasoftDriverModuleSdk.Device;
using GeneralAutofocusSetup.Device;
using GeneralModuleUi.Holders;
using GenICamModuleSdk.Device;
using MrE2ModuleSdk.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;
using Unity.Resolution;

namespace FoVSetup.Module
{
    /// <summary>
    /// Builds one controller per setup from the device controllers passed in and stores it under
    /// the setup id.
    /// </summary>
    public class FovSetupResolver : ISetupControllerResolver
    {
        [Dependency]
        public IContextResolver Resolver { private get; set; }
        [Dependency]
        public IFovSetupControllerHolder ControllerHolder { private get; set; }
        [Dependency]
        public IRequiredElectronicsHolder RequiredElectronicsHolder { private get; set; }
        
        public void Resolve(EntityId setupId, ElectronicProperties electronicType, List<EntityId> requiredElectronicsIds,
            params ISpecificDeviceController[] controllerList)
        {
            // SingleOrDefault throws if two controllers of the same kind are passed, and yields
            // null when there is none.
            var gardasoftDriverController = controllerList.SingleOrDefault(controller => controller is IGardasoftDriverDeviceController) as IGardasoftDriverDeviceController;
            var genICamController = controllerList.SingleOrDefault(controller => controller is IGenICamDeviceController) as IGenICamDeviceController;
            var mrE2Controller = controllerList.SingleOrDefault(controller => controller is IMrE2ForMr15Dash30DeviceController) as IMrE2ForMr15Dash30DeviceController;
            // The ElE4 controller is not passed on by itself; it reaches the new controller only
            // inside the lens driver.
            var elE4DeviceController = controllerList.SingleOrDefault(controller => controller is IElE4DeviceController) as IElE4DeviceController;
             
            // Each override name must match a constructor parameter name in
            // FovSetupInterceptorController.
            var controllerFromResolver = Resolver.Resolve<IFovSetupInterceptorController>(
                new ParameterOverride("electronicsType", electronicType),
                new ParameterOverride("lensDriver", new GeneralSetupLensDriver(gardasoftDriverController, elE4DeviceController, null)),
                new ParameterOverride("genICamController", genICamController),
                new ParameterOverride("mrE2Controller", mrE2Controller));
            // If resolving or SingleOrDefault throws, nothing is registered here and the required
            // electronics list is left as it was.
            ControllerHolder.Register(setupId, controllerFromResolver);
            // ExtendedFovWidgetViewExecutor reads these ids to pause polling of each one before an
            // autofocus run and restart it afterwards.
            RequiredElectronicsHolder.StoreRequiredElectronics(requiredElectronicsIds);
        }
        
        public void Unregister(EntityId electronicId)
        {
            // Only the controller is removed; the stored required electronics are not touched.
            ControllerHolder.Unregister(electronicId);
        }
    }
}
