/*
 * Binds the temperature sensor electronics core system to its view model and view for the UI,
 * using a localized name as its label; the view model comes from the context resolver.
 */
using GeneralModuleUi.Device;
using MrE2Module.Mvvm.ViewModels;
using MrE2Module.Mvvm.Views;
using MrE2Module.Resources.Localization;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Device.Systems
{
    public class TemperatureSensorElectronicsUiDeviceSystem :
        AbstractUiModuleDeviceSystem<TemperatureSensorElectronicsDeviceSystem, TemperatureSensorElectronicsViewModel,
            TemperatureSensorElectronicsView>
    {
        public override string Label => Localization.TemperatureSensorElectronicsName;
    }
}
