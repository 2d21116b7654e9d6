/*
 * Extends the general EEPROM read/write model with a decoded lens structure, kept next to the raw
 * rows and paging state that the base model holds.
 */
using System.Collections.ObjectModel;
using EepromDecodersModule.Dto;
using EepromDecodersModule.EepromDecoders;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using Unity;

namespace GeneralLensesModule.Mvvm.Models
{
    /// <summary>
    /// The lens view executor clears DecodedEeprom on every data change and refills it only when
    /// exactly one decoder accepts the flattened bytes.
    /// </summary>
    public abstract class AbstractLensEepromReadWriteModel : AbstractEepromReadWriteModel
    {
        /// <summary>
        /// Decoded view of the EEPROM bytes; null when no decoder supports the data.
        /// </summary>
        public LensEepromStructure DecodedEeprom { get; set; }
        /// <summary>
        /// Every argument passes unchanged to the base model, and DecodedEeprom starts as null
        /// until decoding succeeds.
        /// </summary>
        protected AbstractLensEepromReadWriteModel(
            ActionButtonContextMenuItem[] actionList,
            ObservableCollection<EepromDataRow> eepromData,
            ObservableCollection<EepromDataRow> renderedEepromData, 
            bool isSettingVisible,
            bool isRwFinished, 
            int eepromDataPageOffset, 
            int eepromDataRowsPerPage, 
            int eepromDataNumberOfRows,
            double progress,
            bool isDoNotTurnOffMessageCollapsed)
        : base(actionList, eepromData, renderedEepromData, isSettingVisible, isRwFinished, eepromDataPageOffset, eepromDataRowsPerPage, eepromDataNumberOfRows, progress, isDoNotTurnOffMessageCollapsed)
        { }
    }
}
