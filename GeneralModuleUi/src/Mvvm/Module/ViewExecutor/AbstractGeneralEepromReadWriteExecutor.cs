using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Services;
using LorsaLix.Dtos;
using Unity;
using Localization = GeneralModuleUi.Resources.Localization;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    /// <summary>
    /// Reads, edits, pages and writes EEPROM rows of EepromRowLength bytes. Subclasses do the
    /// device access and CRC handling. Reads and writes run on background tasks and report through
    /// Model.Progress.
    /// </summary>
    public abstract class AbstractGeneralEepromReadWriteExecutor<TModel> : AbstractWidgetViewExecutor<TModel>
        where TModel : AbstractEepromReadWriteModel
    {
        protected int MaxEepromIndex;

        protected readonly int EepromRowLength;

        private readonly int _reparseEepromInterval;

        private readonly int _bytesPerMessage;

        [Dependency]
        public IEepromStructureManager EepromStructureManager { protected get; set; }


        /// <summary>
        /// maxEepromIndex is the memory size in bytes, reparseEepromInterval the wait in ms between
        /// the reparse and the read-back of a write, and bytesPerMessage the most bytes read in one
        /// device call, in whole rows (at least one).
        /// </summary>
        protected AbstractGeneralEepromReadWriteExecutor(int maxEepromIndex, int eepromRowLength,
            int reparseEepromInterval, int bytesPerMessage = 8)
        {
            MaxEepromIndex = maxEepromIndex;
            EepromRowLength = eepromRowLength;
            _reparseEepromInterval = reparseEepromInterval;
            _bytesPerMessage = bytesPerMessage;
        }

        protected void UpdateMaxEepromIndex(int maxEepromIndex)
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
                // A row appended after the last one continues its address by one row length. An
                // empty list starts at 0.
                Model.EepromData.Add(Model.EepromData.Count != 0
                    ? new EepromDataRow(Model.EepromData.Last().Index + EepromRowLength, new byte[EepromRowLength])
                    : new EepromDataRow(0, new byte[EepromRowLength]));
            }
            else
            {
                // The new row goes right after the first equal row and keeps the selected row's
                // Index, so two rows share an address. If no row is equal, IndexOf gives -1 and
                // the row goes to the front.
                Model.EepromData.Insert(
                    Model.EepromData.IndexOf(Model.EepromData.FirstOrDefault(row => row.Equals(selectedRow))) + 1,
                    new EepromDataRow(selectedRow.Index, new byte[EepromRowLength]));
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
            // At most MaxEepromIndex / EepromRowLength rows, for example 128 for a MaxEepromIndex
            // of 1024 and rows of 8.
            return numberOfRows > MaxEepromIndex / EepromRowLength ? MaxEepromIndex / EepromRowLength : numberOfRows;
        }

        private int CropStartIndex(int startIndex)
        {
            startIndex = startIndex < 0 ? 0 : startIndex;
            // The start index is kept within 0 and the start of the last row, for example 0..1016
            // for a MaxEepromIndex of 1024 and rows of 8.
            var lastRowStart = MaxEepromIndex - EepromRowLength;
            return startIndex > lastRowStart ? lastRowStart : startIndex;
        }

        private void ReadEepromBytes(int startIndex, int numberOfRows)
        {
            var rows = GetEepromRow(numberOfRows, startIndex).ToList();
            // The CRCs cover the whole memory. Unless the request already spans all rows from 0,
            // the full memory is read a second time for the check. Only the requested rows are
            // shown.
            var eepromRows = startIndex == 0 && numberOfRows >= MaxEepromIndex / EepromRowLength
                ? rows
                : GetEepromRow(MaxEepromIndex / EepromRowLength, 0).ToList();

            // A CRC mismatch only warns. The rows are still loaded.
            ValidateEepromCrc(eepromRows);

            DispatchChangeEepromDataAction(rows);
            UpdateRenderedEepromData();
            Model.IsRwFinished = true;
            PropagateModelChange(Model);
        }

        protected void ValidateEepromCrc(List<EepromDataRow> eepromData)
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
        /// Lazy: rows are read from the device, and progress advanced, only when they are
        /// enumerated, bytesPerMessage bytes (whole rows) per device call. Row i starts at
        /// startIndex + EepromRowLength * i, so a start of 16 gives 16, 24, 32 for rows of 8.
        /// </summary>
        protected IEnumerable<EepromDataRow> GetEepromRow(int numberOfRows, int startIndex)
        {
            Model.Progress = 0;
            PropagateModelChange(Model);

            var progressRate = 100.0 / numberOfRows;
            var rowsPerMessage = Math.Max(1, _bytesPerMessage / EepromRowLength);
            for (var i = 0; i < numberOfRows && startIndex + (i * EepromRowLength) < MaxEepromIndex; i += rowsPerMessage)
            {
                var index = startIndex + (i * EepromRowLength);
                var length = Math.Min(rowsPerMessage, numberOfRows - i) * EepromRowLength;

                // A message that reaches past MaxEepromIndex is cut there, so its last row is
                // shorter and is the last one returned.
                if ((index + length) > MaxEepromIndex)
                {
                    length = MaxEepromIndex - index;
                }

                var bytes = GetEepromBytes(index, length);
                for (var offset = 0; offset < length; offset += EepromRowLength)
                {
                    Model.Progress += progressRate;
                    PropagateModelChange(Model);

                    yield return new EepromDataRow(index + offset, bytes.Skip(offset).Take(EepromRowLength).ToArray());
                }
            }
        }

        /// <summary>
        /// Rewrites the CRCs of the structure on the device. The default has no CRC to write.
        /// </summary>
        protected virtual void UpdateEepromCrc(IEepromStructure eepromStructure)
        {
        }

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
                Task.Delay(_reparseEepromInterval).Wait();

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

        /// <summary>
        /// Lets the device take over the written memory. The default has nothing to reparse.
        /// </summary>
        protected virtual void ReparseEeprom()
        {
        }

        /// <summary>
        /// Writes the bytes at index to the device. The default writes nothing, for memories that
        /// are only read.
        /// </summary>
        protected virtual void SetEepromBytes(int index, byte[] bytes)
        {
        }

        public abstract bool IsEepromCrcValid(List<EepromDataRow> eepromData);

        private bool IsWritingConfirmed()
        {
            return
                MessageBox.Show(Localization.ConfirmEepromRewriteMessage, Localization.ConfirmEepromRewriteHeader,
                    MessageBoxButton.YesNo) == MessageBoxResult.Yes;
        }

        protected abstract void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData);

        public abstract List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite();

        /// <summary>
        /// The defaults lock and unlock nothing, for devices without write protection.
        /// </summary>
        public virtual void LockEepromWriting()
        {
        }

        public virtual void UnlockEepromWriting()
        {
        }

        /// <summary>
        /// The default writes the rows as they are, with no CRC update.
        /// </summary>
        public virtual void WriteNewEepromValuesWithCrc(bool isCrcUpdate)
        {
            WriteValues();
        }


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
                SetEepromBytes(vector.Index, vector.Bytes);
            }
        }

        protected void ShowExportFailOrSuccessNotification(bool isExported)
        {
            if (isExported)
            {
                ShowNotification(Localization.ExportSuccess, ENotificationType.Success, 5000);
            }
            else
            {
                ShowNotification(Localization.ExportFailed, ENotificationType.Warning, 5000);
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

        protected void UpdateRenderedEepromData()
        {
            // The visible page is the slice from the offset. The row count reflects the whole
            // list, not the page.
            Model.RenderedEepromData = new ObservableCollection<EepromDataRow>(Model.EepromData.Skip(
                Model.EepromDataPageOffset).Take(Model.EepromDataRowsPerPage));

            Model.EepromDataNumberOfRows = Model.EepromData.Count;
        }
    }
}
