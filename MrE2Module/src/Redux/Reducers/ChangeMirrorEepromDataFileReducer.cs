/*
 * Puts the rows from the action into a mirror EEPROM widget's model, replacing the whole
 * EepromData collection rather than merging; an empty collection leaves no rows.
 */
using MrE2Module.Mvvm.Models;
using MrE2Module.Redux.Actions;
using MrE2ModuleSdk.Device.Systems;

namespace MrE2Module.Redux.Reducers
{
    public class ChangeMirrorEepromDataFileReducer : AbstractWidgetReducer<MirrorEepromReadWriteModel,
        MirrorEepromReadWriteDeviceSystem, ChangeMirrorEepromDataFileAction>
    {
        protected override MirrorEepromReadWriteModel ExecuteReducer(MirrorEepromReadWriteModel newModel,
            ChangeMirrorEepromDataFileAction action)
        {
            newModel.EepromData = action.EepromData;
            return newModel;
        }
    }
}
