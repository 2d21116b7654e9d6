/*
 * Binds the EEPROM readout device system to its view model and view for the module UI, labelled
 * with a localized name.
 */
using GeneralModuleUi.Device;
using XprDriver.Mvvm.ViewModels;
using XprDriver.Mvvm.Views;
using Unity;
using XprDriverModuleSdk.Device.Systems;
using XprDriverModule.Resources.Localization;

namespace XprDriverModule.Device.Systems
{
    public class EepromReadoutUiDeviceSystem : AbstractUiModuleDeviceSystem<EepromReadoutDeviceSystem, EepromReadoutViewModel, EepromReadoutView>
    {
        public override string Label => Localization.EepromReadoutName;
    }
}
