/*
 * Binds the EEPROM widget's view to its executor. Commands forward reads, writes, row edits,
 * settings toggling and paging to ViewExecutorModule, and OnViewExecutorChange copies the
 * executor's model back into bindable properties. The first read runs in PostRegistration with
 * StartIndex and NumberOfRows. Paging state flows one way, from the model, except
 * EepromDataRowsPerPage, whose setter also hands the value back to the executor. Setting
 * EepromData rebuilds PageDescription from the page offset and total row count, so those must be
 * current before it is set.
 */
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using Prism.Commands;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    public abstract class
        AbstractEepromReadWriteViewModel<TViewExecutor, TModel, TViewModel> : AbstractWidgetViewModel<TViewExecutor,
            TModel, TViewModel>
        where TViewExecutor : IGeneralEepromReadWriteViewExecutor<TModel>
        where TModel : AbstractEepromReadWriteModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        private ObservableCollection<EepromDataRow> _eepromData = new ObservableCollection<EepromDataRow>();

        /// <summary>
        /// These are the choices offered for rows per page; the chosen one reaches the executor
        /// through EepromDataRowsPerPage.
        /// </summary>
        private ObservableCollection<int> _rowsPerPageOptions =
            new ObservableCollection<int> {10, 20, 50, 100};

        /// <summary>
        /// Defaults to true, so a write asks for a CRC update unless the user clears IsCrcUpdate.
        /// </summary>
        protected bool _isCrcUpdate = true;

        private bool _isSettingsVisible;

        private bool _isSettingsHidden;

        protected int _startIndex;

        protected int _numberOfRows;

        /// <summary>
        /// The commands read the range fields when they run, so a StartIndex or NumberOfRows set
        /// later by a subclass applies.
        /// </summary>
        protected AbstractEepromReadWriteViewModel()
        {
            ReadEepromCommand = new DelegateCommand(() => { ViewExecutorModule.ReadEeprom(_startIndex, _numberOfRows); });
            WriteEepromCommand = new DelegateCommand(() => { ViewExecutorModule.WriteEeprom(_isCrcUpdate); });
            DeleteRowsCommand = new DelegateCommand<object>(DeleteRows);
            InsertRowCommand = new DelegateCommand<object>(InsertRow);
            AddRowCommand = new DelegateCommand(() => { ViewExecutorModule.InsertRow(null); });
            ToggleSettingsCommand = new DelegateCommand(() => { ViewExecutorModule.ToggleSettingsVisible(); });
            NextPageCommand = new DelegateCommand(() => { ViewExecutorModule.EepromDataNextPage(); });
            PreviousPageCommand = new DelegateCommand(() => { ViewExecutorModule.EepromDataPreviousPage(); });
        }

        public ICommand ReadEepromCommand { get; set; }
        public ICommand WriteEepromCommand { get; set; }

        public ICommand DeleteRowsCommand { get; set; }
        public ICommand InsertRowCommand { get; set; }
        public ICommand AddRowCommand { get; set; }

        public ICommand ToggleSettingsCommand { get; set; }

        /// <summary>
        /// rowsToDelete must be a non-generic IList of EepromDataRow items, such as a list
        /// control's selected items; any other item type makes Cast throw when the list is
        /// enumerated.
        /// </summary>
        protected void DeleteRows(object rowsToDelete)
        {
            var selectedEepromDataList =
                ((IList) rowsToDelete).Cast<EepromDataRow>().ToList();

            ViewExecutorModule.DeleteRows(selectedEepromDataList);
        }

        /// <summary>
        /// With no selected rows, null is passed and the executor appends a row at the end;
        /// otherwise the new row goes after the last row in the selection list.
        /// </summary>
        protected void InsertRow(object selectedRows)
        {
            var selectedEepromDataList =
                ((IList) selectedRows).Cast<EepromDataRow>().ToList();

            ViewExecutorModule.InsertRow(selectedEepromDataList.Count == 0 ? null : selectedEepromDataList.Last());
        }

        public ObservableCollection<EepromDataRow> EepromData
        {
            get { return _eepromData; }

            set
            {
                SetProperty(ref _eepromData, value);

                // This is the absolute number of the last shown row: offset 20 with 20 rendered
                // rows gives 39, and an empty page at offset 0 gives -1, which is clamped to 0.
                var lastRow = EepromDataPageOffset + _eepromData.Count - 1;
                lastRow = lastRow <= 0 ? 0 : lastRow;

                // This is the number of the last row overall, from the total count, so 128 rows
                // read at offset 20 with 20 rendered shows "20-39 / 127"; with no rows it stays 0.
                var lastRowIndex = EepromDataNumberOfRows - 1;
                lastRowIndex = lastRowIndex < 0 ? 0 : lastRowIndex;

                PageDescription = $"{EepromDataPageOffset}-{lastRow} / {lastRowIndex}";
            }
        }

        public bool IsCrcUpdate
        {
            get { return _isCrcUpdate; }
            set { SetProperty(ref _isCrcUpdate, value); }
        }

        public ICommand NextPageCommand { get; set; }
        public ICommand PreviousPageCommand { get; set; }

        public string PageDescription
        {
            get { return _pageDescription; }
            set { SetProperty(ref _pageDescription, value); }
        }

        public Visibility ProgressVisibility
        {
            get { return _progressVisibility; }
            set { SetProperty(ref _progressVisibility, value); }
        }

        public Visibility DoNotPowerOffVisibility
        {
            get { return _doNotPowerOffVisibility; }
            set { SetProperty(ref _doNotPowerOffVisibility, value); }
        }

        public bool IsSettingVisible
        {
            get { return _isSettingsVisible; }
            set { SetProperty(ref _isSettingsVisible, value); }
        }

        public bool IsSettingsHidden
        {
            get { return _isSettingsHidden; }
            set { SetProperty(ref _isSettingsHidden, value); }
        }

        public int StartIndex
        {
            get { return _startIndex; }
            set { SetProperty(ref _startIndex, value); }
        }

        public int NumberOfRows
        {
            get { return _numberOfRows; }
            set { SetProperty(ref _numberOfRows, value); }
        }

        private bool _isRwFinished;

        private int _eepromDataPageOffset;
        private int _eepromDataNumberOfRows;
        private int _eepromDataRowsPerPage;
        private string _pageDescription;
        private double _progress;

        public bool IsRwFinished
        {
            get { return _isRwFinished; }
            set { SetProperty(ref _isRwFinished, value); }
        }

        public bool IsDoNotTurnOffMessageCollapsed
        {
            get { return _isDoNotTurnOffMessageCollapsed; }
            set { SetProperty(ref _isDoNotTurnOffMessageCollapsed, value); }
        }

        public double Progress
        {
            get { return _progress; }
            set { SetProperty(ref _progress, value); }
        }

        public ObservableCollection<int> RowsPerPageOptions
        {
            get => _rowsPerPageOptions;
            set => SetProperty(ref _rowsPerPageOptions, value);
        }

        public int EepromDataPageOffset
        {
            get => _eepromDataPageOffset;
            set => SetProperty(ref _eepromDataPageOffset, value);
        }

        public int EepromDataNumberOfRows
        {
            get => _eepromDataNumberOfRows;
            set => SetProperty(ref _eepromDataNumberOfRows, value);
        }

        public int EepromDataRowsPerPage
        {
            get => _eepromDataRowsPerPage;

            set
            {
                // The value is sent to the executor on every set, including when
                // OnViewExecutorChange copies it from the model, so the rendered page follows the
                // new size.
                SetProperty(ref _eepromDataRowsPerPage, value);
                ViewExecutorModule.ChangeVectorValuesRowsPerPage(_eepromDataRowsPerPage);
            }
        }

        public override void PostRegistration()
        {
            // The first read uses whatever StartIndex and NumberOfRows hold once construction and
            // registration are done.
            ViewExecutorModule.ReadEeprom(StartIndex, NumberOfRows);
        }

        /// <summary>
        /// Mirrors the model into the bound properties, each only when it differs.
        /// </summary>
        public override void OnViewExecutorChange(TModel model)
        {
            if (IsSettingVisible != model.IsSettingVisible)
            {
                IsSettingVisible = model.IsSettingVisible;
            }

            // Keeps IsSettingsHidden the inverse of the model's IsSettingVisible; it is only
            // assigned when it equals that flag, which is when it is out of step.
            if (IsSettingsHidden == model.IsSettingVisible)
            {
                IsSettingsHidden = !model.IsSettingVisible;
            }

            if (IsRwFinished != model.IsRwFinished)
            {
                IsRwFinished = model.IsRwFinished;
                // The progress bar is shown while a read or write runs and collapsed once it
                // finishes.
                ProgressVisibility = IsRwFinished ? Visibility.Collapsed : Visibility.Visible;
            }

            // Offset, rows per page and total count are copied before EepromData below, because
            // its setter builds PageDescription from them.
            if (EepromDataPageOffset != model.EepromDataPageOffset)
            {
                EepromDataPageOffset = model.EepromDataPageOffset;
            }

            if (EepromDataRowsPerPage != model.EepromDataRowsPerPage)
            {
                EepromDataRowsPerPage = model.EepromDataRowsPerPage;
            }

            if (EepromDataNumberOfRows != model.EepromDataNumberOfRows)
            {
                EepromDataNumberOfRows = model.EepromDataNumberOfRows;
            }

            // A reference check is enough because each render replaces RenderedEepromData with a
            // new collection rather than editing it in place.
            if (!ReferenceEquals(EepromData, model.RenderedEepromData))
            {
                EepromData = model.RenderedEepromData;
            }

            // Compared with a tolerance of 0.0001, so progress values that differ only by
            // floating-point rounding don't raise a change.
            if (Math.Abs(Progress - model.Progress) > 0.0001)
            {
                Progress = model.Progress;
            }

            if (IsDoNotTurnOffMessageCollapsed != model.IsDoNotTurnOffMessageCollapsed)
            {
                IsDoNotTurnOffMessageCollapsed = model.IsDoNotTurnOffMessageCollapsed;
                // The do-not-power-off warning is visible only while the model marks it not
                // collapsed, which the write path does after the user confirms a write.
                DoNotPowerOffVisibility = IsDoNotTurnOffMessageCollapsed ? Visibility.Collapsed : Visibility.Visible;
            }
        }

        private bool _isDoNotTurnOffMessageCollapsed;
        private Visibility _doNotPowerOffVisibility;
        private Visibility _progressVisibility;
    }
}
