/*
 * Binds the temperature sensor device system to its view model and view for the module UI,
 * labelled with a localized name.
 */
using GeneralModuleUi.Device;
using Unity;
using XprDriver.Mvvm.Views;
using XprDriver.Mvvm.ViewModels;
using XprDriverModuleSdk.Device.Systems;
using XprDriverModule.Resources.Localization;

namespace XprDriverModule.Device.Systems
{
    public class TemperatureSensorUiDeviceSystem : AbstractUiModuleDeviceSystem<TemperatureSensorDeviceSystem, TemperatureSensorViewModel, TemperatureSensorView>
    {
        public override string Label => Localization.TemperatureSensorName;
    }
}
