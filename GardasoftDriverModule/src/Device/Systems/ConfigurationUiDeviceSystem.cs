using GardasoftDriverModule.Mvvm.ViewModels;
using GardasoftDriverModule.Mvvm.Views;
using GardasoftDriverModule.Resources;
using GardasoftDriverModuleSdk.Device.Systems;
using GeneralModuleUi.Device;

namespace GardasoftDriverModule.Device.Systems
{
    /// <summary>
    /// Binds the configuration system to its view model and view under a localized label.
    /// </summary>
    public class ConfigurationUiDeviceSystem : AbstractUiModuleDeviceSystem<ConfigurationDeviceSystem, ConfigurationViewModel, ConfigurationView>
    {
        public override string Label => Localization.ConfigurationName;
    }
}
