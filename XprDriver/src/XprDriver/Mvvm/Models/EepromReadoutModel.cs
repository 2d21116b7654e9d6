/*
 * Model for the EEPROM readout widget that only passes its arguments on to the shared read/write
 * model. It adds two fixed trailing values, 0 and true, so callers never choose them.
 */
using System.Collections.ObjectModel;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;

namespace XprDriver.Mvvm.Models
{
    public class EepromReadoutModel : AbstractEepromReadWriteModel
    {
        public EepromReadoutModel(ActionButtonContextMenuItem[] actionList,
            ObservableCollection<EepromDataRow> eepromData, ObservableCollection<EepromDataRow> renderedEepromData,
            bool isSettingVisible, bool isRwFinished, int eepromDataPageOffset,
            int eepromDataRowsPerPage, int eepromDataNumberOfRows) : base(actionList, eepromData, renderedEepromData,
            isSettingVisible, isRwFinished, eepromDataPageOffset, eepromDataRowsPerPage, eepromDataNumberOfRows, 0,
            true)
        {
        }
    }
}
