using GardasoftDriverModule.Mvvm.ViewModels;
using GardasoftDriverModule.Mvvm.Views;
using GardasoftDriverModule.Resources;
using GardasoftDriverModuleSdk.Device.Systems;
using GeneralModuleUi.Device;

namespace GardasoftDriverModule.Device.Systems
{
    /// <summary>
    /// Binds the lens temperature system to its view model and view under a localized label.
    /// </summary>
    public class LensTemperatureSensorUiDeviceSystem : AbstractUiModuleDeviceSystem<LensTemperatureSensorDeviceSystem, TemperatureSensorViewModel, TemperatureSensorView>
    {
        public override string Label => Localization.LensTemperatureName;
    }
}
