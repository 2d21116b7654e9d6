/*
 * Flips the edit and write panel of a board EEPROM widget: each toggle action inverts
 * IsSettingVisible on the model passed in, so two toggles restore the first state.
 */
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Redux.Reducers
{
    public class BoardEepromToggleSettingsReducer : AbstractWidgetReducer<BoardEepromReadWriteModel,
        BoardEepromReadWriteDeviceSystem, BoardEepromToggleSettingsAction>
    {
        protected override BoardEepromReadWriteModel ExecuteReducer(BoardEepromReadWriteModel newModel,
            BoardEepromToggleSettingsAction action)
        {
            newModel.IsSettingVisible = !newModel.IsSettingVisible;
            return newModel;
        }
    }
}
