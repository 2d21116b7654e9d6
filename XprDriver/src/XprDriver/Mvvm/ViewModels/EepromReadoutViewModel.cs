/*
 * Connects an EEPROM readout view to its view executor. The constructor wires every command to a
 * call on ViewExecutorModule and sets the default row range. OnViewExecutorChange then copies the
 * executor's model state into the view model's bound properties. Reading sends the stored start
 * index and row count, writing sends the CRC-update flag, and paging, settings and row edits are
 * passed to the executor as they are.
 */
using System;
using Prism.Commands;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using XprDriver.Mvvm.Models;
using XprDriver.Mvvm.ViewExecutors;

namespace XprDriver.Mvvm.ViewModels
{
    public class EepromReadoutViewModel :
        AbstractEepromReadWriteViewModel<IEepromReadoutViewExecutor, EepromReadoutModel, EepromReadoutViewModel>
    {
        #region ctor

        public EepromReadoutViewModel() : base()
        {
            ReadEepromCommand = new DelegateCommand(() => { ViewExecutorModule.ReadEeprom(_startIndex, _numberOfRows); });
            WriteEepromCommand = new DelegateCommand(() => { ViewExecutorModule.WriteEeprom(_isCrcUpdate); });
            DeleteRowsCommand = new DelegateCommand<object>(DeleteRows);
            InsertRowCommand = new DelegateCommand<object>(InsertRow);
            // Adding a row passes a null row to the executor's InsertRow instead of a command
            // parameter.
            AddRowCommand = new DelegateCommand(() => { ViewExecutorModule.InsertRow((EepromDataRow)null); });
            ToggleSettingsCommand = new DelegateCommand(() => { ViewExecutorModule.ToggleSettingsVisible(); });
            NextPageCommand = new DelegateCommand(() => { ViewExecutorModule.EepromDataNextPage(); });
            PreviousPageCommand = new DelegateCommand(() => { ViewExecutorModule.EepromDataPreviousPage(); });
            
            // Until the view changes them, a read covers 560 rows starting at index 0.
            StartIndex = 0;
            NumberOfRows = 560;
        }

        #endregion

        /// <summary>
        /// Each property is assigned only when the model's value differs, so unchanged state causes
        /// no reassignment.
        /// </summary>
        public override void OnViewExecutorChange(EepromReadoutModel model)
        {
            if (IsSettingVisible != model.IsSettingVisible)
            {
                IsSettingVisible = model.IsSettingVisible;
            }

            // IsSettingsHidden is kept as the inverse of the model's IsSettingVisible; equality
            // here means the two are out of step.
            if (IsSettingsHidden == model.IsSettingVisible)
            {
                IsSettingsHidden = !model.IsSettingVisible;
            }

            // The progress visibility is recomputed only when the finished flag flips, so the two
            // always change together.
            if (IsRwFinished != model.IsRwFinished)
            {
                IsRwFinished = model.IsRwFinished;
                ProgressVisibility = IsRwFinished
                    ? System.Windows.Visibility.Collapsed
                    : System.Windows.Visibility.Visible;
            }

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

            // This is a reference comparison, so only a new RenderedEepromData instance is picked
            // up; changes inside the same instance do not reassign EepromData.
            if (!ReferenceEquals(EepromData, model.RenderedEepromData))
            {
                EepromData = model.RenderedEepromData;
            }

            // The 0.0001 tolerance keeps tiny floating-point differences from reassigning
            // Progress.
            if (Math.Abs(Progress - model.Progress) > 0.0001)
            {
                Progress = model.Progress;
            }

            if (IsDoNotTurnOffMessageCollapsed != model.IsDoNotTurnOffMessageCollapsed)
            {
                IsDoNotTurnOffMessageCollapsed = model.IsDoNotTurnOffMessageCollapsed;
                // The power-off warning is visible only while the model reports the message as not
                // collapsed.
                DoNotPowerOffVisibility = IsDoNotTurnOffMessageCollapsed
                    ? System.Windows.Visibility.Collapsed
                    : System.Windows.Visibility.Visible;
            }
        }
    }
}
