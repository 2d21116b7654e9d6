/*
 * Puts the rows from the action into a board EEPROM widget's model, replacing the whole EepromData
 * collection rather than merging; an empty collection leaves no rows.
 */
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Redux.Reducers
{
    public class ChangeBoardEepromDataFileReducer : AbstractWidgetReducer<BoardEepromReadWriteModel,
        BoardEepromReadWriteDeviceSystem, ChangeBoardEepromDataFileAction>
    {
        protected override BoardEepromReadWriteModel ExecuteReducer(BoardEepromReadWriteModel newModel,
            ChangeBoardEepromDataFileAction action)
        {
            newModel.EepromData = action.EepromData;
            return newModel;
        }
    }
}
