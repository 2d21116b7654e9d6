/*
 * Extends the shared EEPROM read/write model with a decoded XPR EEPROM structure. Every other
 * constructor argument goes unchanged to the base class, so the decoded view is the only new state
 * this layer adds.
 */
using System.Collections.ObjectModel;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralXprActuatorsModule.Services.EepromDecoders;

namespace GeneralXprActuatorsModule.Mvvm.Models
{
    public abstract class AbstractXprEepromReadWriteModel : AbstractEepromReadWriteModel
    {
        /// <summary>
        /// Has a public setter, so a derived model or its users can swap in another decoded
        /// structure after construction.
        /// </summary>
        public XprEepromStructure DecodedEeprom { get; set; }

        protected AbstractXprEepromReadWriteModel(ActionButtonContextMenuItem[] actionList, ObservableCollection<EepromDataRow> eepromData,
            ObservableCollection<EepromDataRow> renderedEepromData, bool isSettingVisible, bool isRwFinished, int eepromDataPageOffset,
            int eepromDataRowsPerPage, int eepromDataNumberOfRows, double progress, bool isDoNotTurnOffMessageCollapsed, XprEepromStructure decodedEeprom)
            : base(actionList, eepromData, renderedEepromData, isSettingVisible, isRwFinished, eepromDataPageOffset,
                eepromDataRowsPerPage, eepromDataNumberOfRows, progress, isDoNotTurnOffMessageCollapsed)
        {
            DecodedEeprom = decodedEeprom;
        }
    }
}
