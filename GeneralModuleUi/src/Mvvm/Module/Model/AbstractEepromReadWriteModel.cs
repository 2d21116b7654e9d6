/*
 * Holds the state of an EEPROM read/write widget: all data rows, a rendered set of rows, the
 * paging values, the progress and the visibility and finished flags. The action list is passed to
 * the base widget model, and every other argument is stored as given.
 */
using System.Collections.ObjectModel;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module;

namespace GeneralModuleUi.Mvvm.Module.Model
{
    public abstract class AbstractEepromReadWriteModel : AbstractWidgetModel
    {
        /// <summary>
        /// The collections are stored by reference, so rows added to the caller's collection later
        /// also appear here.
        /// </summary>
        public ObservableCollection<EepromDataRow> EepromData { get; set; }
        public ObservableCollection<EepromDataRow> RenderedEepromData { get; set; }
        public bool IsSettingVisible { get; set; }
        public bool IsRwFinished { get; set; }
        public bool IsDoNotTurnOffMessageCollapsed { get; set; }
        public double Progress { get; set; }
        /// <summary>
        /// The model holds the paging values but does no paging itself.
        /// </summary>
        public int EepromDataPageOffset { get; set; }
        public int EepromDataRowsPerPage { get; set; }
        public int EepromDataNumberOfRows { get; set; }

        /// <summary>
        /// No argument is checked: a negative offset, a zero rows-per-page value or null
        /// collections are stored unchanged.
        /// </summary>
        public AbstractEepromReadWriteModel(
            ActionButtonContextMenuItem[] actionList,
            ObservableCollection<EepromDataRow> eepromData,
            ObservableCollection<EepromDataRow> renderedEepromData,
            bool isSettingVisible,
            bool isRwFinished,
            int eepromDataPageOffset,
            int eepromDataRowsPerPage,
            int eepromDataNumberOfRows,
            double progress,
            bool isDoNotTurnOffMessageCollapsed) : base(actionList)
        {
            EepromData = eepromData;
            IsSettingVisible = isSettingVisible;
            IsRwFinished = isRwFinished;
            EepromDataPageOffset = eepromDataPageOffset;
            EepromDataRowsPerPage = eepromDataRowsPerPage;
            EepromDataNumberOfRows = eepromDataNumberOfRows;
            Progress = progress;
            IsDoNotTurnOffMessageCollapsed = isDoNotTurnOffMessageCollapsed;
            RenderedEepromData = renderedEepromData;
        }
    }
}
