using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GeneralModuleUi.Mvvm.Module;
using MrE2Module.Dto;
using MrE2Module.Holders;
using MrE2Module.Mvvm.Models;
using MrE2Module.Resources.Localization;
using MrE2Module.Services;
using MrE2Module.Utils;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity.Attributes;

namespace MrE2Module.Mvvm.ViewExecutors
{
    /// <summary>
    /// Reads, edits, pages and writes EEPROM rows of 8 bytes. Subclasses do the device access and
    /// CRC handling. Reads and writes run on background tasks and report through Model.Progress.
    /// </summary>
    public abstract class AbstractEepromReadWriteViewExecutor<TModel> : AbstractWidgetViewExecutor<TModel>
        where TModel : AbstractEepromReadWriteModel
    {
        [Dependency]
        public IMrE2ForMr15Dash30DeviceControllerHolder ProductControllersHolder { protected get; set; }

        protected readonly int MaxEepromIndex;

        private IImportExportManager _importExportManager;

        [Dependency] public IImportExportManager ImportExport
        {
            set => _importExportManager = value;
        }

        [Dependency]
        public IEepromStructureManager EepromStructureManager { protected get; set; }


        protected AbstractEepromReadWriteViewExecutor(int maxEepromIndex)
        {
            MaxEepromIndex = maxEepromIndex;
        }

        protected abstract byte[] GetEepromBytes(int currentIndex, int length);

        public void DeleteRows(List<EepromDataRow> deleteRows)
        {
            // Rebuilds the collection without every row equal to one in deleteRows, then publishes
            // it.
            Model.EepromData = new ObservableCollection<EepromDataRow>(Model.EepromData.Where(p =>
                deleteRows.All(p2 => !p2.Equals(p))));

            PropagateModelChange(Model);
        }

        public void InsertRow(EepromDataRow selectedRow)
        {
            if (selectedRow == null)
            {
                // A row appended after the last one continues its address by 8. An empty list
                // starts at 0.
                Model.EepromData.Add(Model.EepromData.Count != 0
                    ? new EepromDataRow(Model.EepromData.Last().Index + 8, new byte[8])
                    : new EepromDataRow(0, new byte[8]));
            }
            else
            {
                // The new row goes right after the first equal row and keeps the selected row's
                // Index, so two rows share an address. If no row is equal, IndexOf gives -1 and
                // the row goes to the front.
                Model.EepromData.Insert(
                    Model.EepromData.IndexOf(Model.EepromData.FirstOrDefault(row => row.Equals(selectedRow))) + 1,
                    new EepromDataRow(selectedRow.Index, new byte[8]));
            }

            PropagateModelChange(Model);
        }

        public void ReadEeprom(int startIndex, int numberOfRows)
        {
            // The range is clamped before the task captures it.
            startIndex = CropStartIndex(startIndex);
            numberOfRows = CropNumberOfRows(numberOfRows);

            // Clears the grid and progress on the calling thread so that old rows are not shown
            // while the background read runs.
            Model.EepromData = new ObservableCollection<EepromDataRow>();
            UpdateRenderedEepromData();
            Model.Progress = 0;
            Model.IsRwFinished = false;
            PropagateModelChange(Model);

            Task.Run(() => ReadEepromBytes(startIndex, numberOfRows));
        }

        private int CropNumberOfRows(int numberOfRows)
        {
            // At most MaxEepromIndex / 8 rows, for example 128 for a MaxEepromIndex of 1024.
            numberOfRows = numberOfRows > MaxEepromIndex / 8 ? MaxEepromIndex / 8 : numberOfRows;
            return numberOfRows;
        }

        private static int CropStartIndex(int startIndex)
        {
            startIndex = startIndex < 0 ? 0 : startIndex;
            // The start index is kept within 0..1016.
            startIndex = startIndex > 1016 ? 1016 : startIndex;
            return startIndex;
        }

        private void ReadEepromBytes(int startIndex, int numberOfRows)
        {
            var rows = GetEepromRow(numberOfRows, startIndex).ToList();
            // The CRCs cover the whole memory. Unless the request already spans all rows from 0,
            // the full memory is read a second time for the check. Only the requested rows are
            // shown.
            var eepromRows = startIndex == 0 && numberOfRows >= MaxEepromIndex / 8
                ? rows
                : GetEepromRow(MaxEepromIndex / 8, 0).ToList();

            // A CRC mismatch only warns. The rows are still loaded.
            ValidateEepromCrc(eepromRows);

            DispatchChangeEepromDataAction(rows);
            UpdateRenderedEepromData();
            Model.IsRwFinished = true;
            PropagateModelChange(Model);
        }

        private void ValidateEepromCrc(List<EepromDataRow> eepromData)
        {
            if (!IsEepromCrcValid(eepromData))
            {
                ShowNotification(Localization.EepromCrcViolation, ENotificationType.Warning, 5000);
            }
        }

        public abstract void ToggleSettingsVisible();

        public void ChangeVectorValuesRowsPerPage(int eepromDataRowsPerPage)
        {
            Model.EepromDataRowsPerPage = eepromDataRowsPerPage;
            UpdateRenderedEepromData();
            PropagateModelChange(Model);
        }

        /// <summary>
        /// Lazy: each row is read from the device, and progress advanced, only when it is
        /// enumerated. Row i starts at startIndex + 8 * i, so a start of 16 gives 16, 24, 32.
        /// </summary>
        protected IEnumerable<EepromDataRow> GetEepromRow(int numberOfRows, int startIndex)
        {
            Model.Progress = 0;
            PropagateModelChange(Model);

            var progressRate = 100.0 / numberOfRows;
            var length = 8;
            for (var i = 0; i < numberOfRows; i++)
            {
                var index = startIndex + (i * 8);

                // A row that reaches past MaxEepromIndex is the last one returned.
                if ((index + length) > MaxEepromIndex)
                {
                    length = index + length - MaxEepromIndex;
                    i = numberOfRows;
                }

                Model.Progress += progressRate;
                PropagateModelChange(Model);

                yield return new EepromDataRow(index, GetEepromBytes(index, length));
            }
        }

        protected abstract void UpdateEepromCrc(EepromStructure eepromStructure);

        public void WriteEeprom(bool isCrcUpdate)
        {
            Model.Progress = 0;

            Task.Run(() =>
            {
                // IsRwFinished returns to true even when nothing was written.
                Model.IsRwFinished = false;
                PropagateModelChange(Model);
                WriteNewEepromValues(isCrcUpdate);
                Model.IsRwFinished = true;
                Model.IsDoNotTurnOffMessageCollapsed = true;
                PropagateModelChange(Model);
            });
        }

        private void WriteNewEepromValues(bool isCrcUpdate)
        {
            // Nothing is written for an empty list or without a Yes in the confirmation box.
            if (Model.EepromData.Any() && IsWritingConfirmed())
            {
                Model.IsDoNotTurnOffMessageCollapsed = false;
                PropagateModelChange(Model);

                // Order matters: unlock, write the rows (and CRCs), let the device reparse and
                // wait for it, read back, then lock again.
                UnlockEepromWriting();
                WriteNewEepromValuesWithCrc(isCrcUpdate);
                ReparseEeprom();

                // WriteValues ends at 98, and these steps add 0.5 + 1 + 0.5 to reach 100.
                Model.Progress += 0.5;
                Task.Delay(MrE2Constants.EepromMirror.ReparseEepromInterval).Wait();

                Model.Progress += 1;
                UpdateRenderedDataWithCrc();

                Model.Progress += 0.5;
                LockEepromWriting();
            }
        }

        private void UpdateRenderedDataWithCrc()
        {
            var eepromData = GetEepromDataWithUpdatedCrcAfterWrite();

            DispatchChangeEepromDataAction(eepromData);
            UpdateRenderedEepromData();
        }

        protected abstract void ReparseEeprom();

        protected abstract void SetEepromBytes(EepromDataRow eepromDataRow);

        public abstract bool IsEepromCrcValid(List<EepromDataRow> eepromData);

        private bool IsWritingConfirmed()
        {
            return
                MessageBox.Show(Localization.ConfirmEepromRewriteMessage, Localization.ConfirmEepromRewriteHeader,
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        protected abstract void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData);

        public abstract List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite();

        public abstract void LockEepromWriting();
        public abstract void UnlockEepromWriting();

        public abstract void WriteNewEepromValuesWithCrc(bool isCrcUpdate);


        protected void WriteValues()
        {
            Model.Progress = 0;
            PropagateModelChange(Model);

            // Rows take 98% of the bar. For example, 49 rows advance it by 2 each.
            var progressStep = 98.0 / Model.EepromData.Count;

            foreach (var vector in Model.EepromData)
            {
                Model.Progress += progressStep;
                PropagateModelChange(Model);
                SetEepromBytes(vector);
            }
        }

        public override void ExecuteMenuItem(int actionItemId)
        {
            // Menu ids: 1 imports and 2 exports. Other ids are ignored.
            switch (actionItemId)
            {
                //import action
                case 1:
                    ImportEepromDataFile();
                    break;

                //export action
                case 2:
                    if (_importExportManager.ExportEepromDataFile(Model.EepromData.ToImmutableList()))
                    {
                        ShowNotification(Localization.ExportSuccess, ENotificationType.Success, 5000);
                    }
                    else
                    {
                        ShowNotification(Localization.ExportFailed, ENotificationType.Warning, 5000);
                    }
                    break;
            }
        }

        private void ImportEepromDataFile()
        {
            // null means the import failed.
            var import = _importExportManager.ImportEepromDataFile();

            if (import != null)
            {
                // Imported data that fails the CRC check is still loaded, with a warning.
                ValidateEepromCrc(import.ToList());
                DispatchChangeEepromDataAction(import.ToList());
                UpdateRenderedEepromData();

                ShowNotification(Localization.ImportSuccess, ENotificationType.Success, 5000);
            }
            else
            {
                ShowNotification(Localization.ImportFailed, ENotificationType.Warning, 5000);
            }
        }

        public void EepromDataPreviousPage()
        {
            // Steps back one page. The offset never goes below 0.
            if (Model.EepromDataPageOffset >= 0)
            {
                var pageStart = Model.EepromDataPageOffset - Model.EepromDataRowsPerPage;

                Model.EepromDataPageOffset = pageStart >= 0 ? pageStart : 0;

                UpdateRenderedEepromData();

                PropagateModelChange(Model);
            }
        }

        public void EepromDataNextPage()
        {
            if (Model.EepromDataPageOffset >= 0)
            {
                var pageEnd = Model.EepromDataPageOffset + Model.EepromDataRowsPerPage;

                // Moves on only when the next page would start inside the data. For example, 25
                // rows at 10 per page stop at offset 20.
                if (pageEnd < Model.EepromData.Count)
                {
                    Model.EepromDataPageOffset = pageEnd;

                    UpdateRenderedEepromData();

                    PropagateModelChange(Model);
                }
            }
        }

        private void UpdateRenderedEepromData()
        {
            // The visible page is the slice from the offset. The row count reflects the whole
            // list, not the page.
            Model.RenderedEepromData = new ObservableCollection<EepromDataRow>(Model.EepromData.Skip(
                Model.EepromDataPageOffset).Take(Model.EepromDataRowsPerPage));

            Model.EepromDataNumberOfRows = Model.EepromData.Count;
        }
    }
}
