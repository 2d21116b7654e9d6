using GardasoftDriverModule.Mvvm.ViewModels;
using GeneralLensesModule.Mvvm.Views;
using GardasoftDriverModule.Resources;
using GardasoftDriverModuleSdk.Device.Systems;
using GeneralModuleUi.Device;

namespace GardasoftDriverModule.Device.Systems
{
    /// <summary>
    /// Binds the lens EEPROM system to its view model and view under a localized label.
    /// </summary>
    public class LensEepromReadWriteUiDeviceSystem : AbstractUiModuleDeviceSystem<LensEepromReadWriteDeviceSystem, EepromReadWriteViewModel, EepromReadWriteView>
    {
        public override string Label => Localization.LensEepromName;
    }
}
