/*
 * State of a board EEPROM widget: all rows, the rendered page, paging, whether the settings panel
 * shows and whether a read or write finished. The base holds all of it; this class only fixes its
 * last two arguments. Its own type lets the board reducers and executor target it apart from the
 * mirror's.
 */
using System.Collections.ObjectModel;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;

namespace MrE2Module.Mvvm.Models
{
    public class BoardEepromReadWriteModel : AbstractEepromReadWriteModel
    {
        /// <summary>
        /// Starts with no progress and the do-not-power-off message collapsed.
        /// </summary>
        public BoardEepromReadWriteModel(ActionButtonContextMenuItem[] actionList,
            ObservableCollection<EepromDataRow> eepromData, ObservableCollection<EepromDataRow> renderedEepromData,
            bool isSettingVisible, bool isRwFinished, int eepromDataPageOffset,
            int eepromDataRowsPerPage, int eepromDataNumberOfRows) : base(actionList, eepromData, renderedEepromData,
            isSettingVisible, isRwFinished, eepromDataPageOffset, eepromDataRowsPerPage, eepromDataNumberOfRows, 0,
            true)
        {
        }
    }
}
