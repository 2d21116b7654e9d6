/*
 * Model of the lens EEPROM read/write widget. All of its state lives in the lens base model; the
 * constructor passes on the action list, the full and rendered EEPROM rows, the settings and
 * finished flags, and the paging values, plus two fixed starting values.
 */
using System.Collections.ObjectModel;
using GeneralLensesModule.Mvvm.Models;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;

namespace GardasoftDriverModule.Mvvm.Models
{
    /// <summary>
    /// Adds no members of its own, so the executor and view model of this widget work with the lens
    /// base model's state alone.
    /// </summary>
    public class EepromReadWriteModel : AbstractLensEepromReadWriteModel
    {
        /// <summary>
        /// Starts with no progress and the do-not-power-off message collapsed.
        /// </summary>
        public EepromReadWriteModel(ActionButtonContextMenuItem[] actionList,
            ObservableCollection<EepromDataRow> eepromData, ObservableCollection<EepromDataRow> renderedEepromData,
            bool isSettingVisible, bool isRwFinished, int eepromDataPageOffset,
            int eepromDataRowsPerPage, int eepromDataNumberOfRows) : base(actionList, eepromData, renderedEepromData,
            isSettingVisible, isRwFinished, eepromDataPageOffset, eepromDataRowsPerPage, eepromDataNumberOfRows, 0,
            true)
        {
        }
    }
}
