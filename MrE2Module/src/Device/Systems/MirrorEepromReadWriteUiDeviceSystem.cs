/*
 * Ties the mirror EEPROM device system to its view model and to EepromReadWriteView, the view the
 * board widget shares, under a localized label.
 */
using GeneralModuleUi.Device;
using MrE2Module.Mvvm.ViewModels;
using MrE2Module.Mvvm.Views;
using MrE2Module.Resources.Localization;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Device.Systems
{
    public class MirrorEepromReadWriteUiDeviceSystem : AbstractUiModuleDeviceSystem<MirrorEepromReadWriteDeviceSystem,
        MirrorEepromReadWriteViewModel, EepromReadWriteView>
    {
        public override string Label => Localization.MirrorEepromReadWriteName;
    }
}
