using GeneralModuleUi.Device;
using GenICamDriverModule.Mvvm.ViewModels;
using GenICamDriverModule.Mvvm.Views;
using GenICamDriverModule.Resources;
using GenICamModuleSdk.Device.Systems;

namespace GenICamDriverModule.Device.Systems
{
    /// <summary>
    /// Binds the camera properties system to its view model and view.
    /// </summary>
    public class CameraPropertiesUiDeviceSystem : AbstractUiModuleDeviceSystem<CameraPropertiesDeviceSystem, CameraPropertiesWidgetViewModel, CameraPropertiesWidgetView>
    {
        public override string Label => Localization.CameraPropertiesName;
    }
}
