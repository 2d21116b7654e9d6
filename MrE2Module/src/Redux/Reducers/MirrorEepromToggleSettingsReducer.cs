/*
 * Flips the edit and write panel of a mirror EEPROM widget: each toggle action inverts
 * IsSettingVisible on the model passed in, so two toggles restore the first state.
 */
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Redux.Reducers
{
    public class MirrorEepromToggleSettingsReducer : AbstractWidgetReducer<MirrorEepromReadWriteModel,
        MirrorEepromReadWriteDeviceSystem, MirrorEepromToggleSettingsAction>
    {
        protected override MirrorEepromReadWriteModel ExecuteReducer(MirrorEepromReadWriteModel newModel,
            MirrorEepromToggleSettingsAction action)
        {
            newModel.IsSettingVisible = !newModel.IsSettingVisible;
            return newModel;
        }
    }
}
