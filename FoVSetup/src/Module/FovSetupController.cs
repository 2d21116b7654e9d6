/*
 * Groups what one electronics unit needs for FoV setup: a lens driver, a GenICam camera
 * controller, a mirror controller and its electronics properties. FovSetupController takes all
 * four in its constructor and exposes them as read-only properties. FovSetupInterceptorController
 * builds its own FovSetupController from the same arguments and forwards the three device
 * properties to it; it does not expose the electronics properties.
 */
using GeneralAutofocusSetup.Device;
using GenICamModuleSdk.Device;
using LorsaLix.Dtos;
using GeneralModuleUi.Device;
using MrE2ModuleSdk.Device;

namespace FoVSetup.Module
{
    public class FovSetupController : IFovSetupController
    {
        public FovSetupController(ElectronicProperties electronicsType, IGeneralSetupLensDriver lensDriver, IGenICamDeviceController genICamController, IMrE2ForMr15Dash30DeviceController mrE2Controller)
        {
            ElectronicsType = electronicsType;
            LensDriver = lensDriver;
            GenICamController = genICamController;
            MrE2Controller = mrE2Controller;
        }

        public ElectronicProperties ElectronicsType { get; }

        public IGeneralSetupLensDriver LensDriver { get; }

        public IGenICamDeviceController GenICamController { get; }

        public IMrE2ForMr15Dash30DeviceController MrE2Controller { get; }
    }
    
    public class FovSetupInterceptorController : IFovSetupInterceptorController
    {
        /// <summary>
        /// Created in the constructor and never replaced, so each interceptor instance owns exactly
        /// one inner controller.
        /// </summary>
        private IFovSetupController _sourceController;
        public FovSetupInterceptorController(ElectronicProperties electronicsType, IGeneralSetupLensDriver lensDriver, IGenICamDeviceController genICamController, IMrE2ForMr15Dash30DeviceController mrE2Controller)
        {
            _sourceController = new FovSetupController(electronicsType, lensDriver, genICamController, mrE2Controller);
        }
        public IGeneralSetupLensDriver LensDriver => _sourceController.LensDriver;

        public IGenICamDeviceController GenICamController => _sourceController.GenICamController;

        public IMrE2ForMr15Dash30DeviceController MrE2Controller => _sourceController.MrE2Controller;
    }
}
