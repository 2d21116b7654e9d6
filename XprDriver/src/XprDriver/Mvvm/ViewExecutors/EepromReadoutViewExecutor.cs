/*
 * Drives the EEPROM readout widget on top of the shared EEPROM read/write executor. Byte reads go
 * to the device controller found in the holder for the widget's electronics id. Paging, row
 * editing and writing run in the base class and reach this class through its overrides. Each model
 * change is sent on with PropagateModelChange, and the CRC check and the post-write refresh of the
 * first row are done here.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Services;
using LorsaLix.Dtos;
using Unity;
using XprDriver.Holders;
using XprDriver.Mvvm.Models;

namespace XprDriver.Mvvm.ViewExecutors
{
    public class EepromReadoutViewExecutor : AbstractGeneralEepromReadWriteExecutor<EepromReadoutModel>,
        IEepromReadoutViewExecutor
    {
        /// <summary>
        /// Three fixed values are handed to the base constructor; their meaning is defined there.
        /// </summary>
        public EepromReadoutViewExecutor() : base(4480, 8, 2000)
        {
        }

        [Dependency]
        public IXprDriverDeviceControllerHolder ProductControllersHolder { protected
            get; set; }

        public override void PostConstructor()
        {
            // Starts empty: no menu items, no rows, settings hidden, read/write marked finished,
            // page offset and row count zero, and pages of 10 rows, the smallest page size the
            // view offers, so that a read shows its first page at once.
            Model = new EepromReadoutModel(
                new ActionButtonContextMenuItem[] { },
                new ObservableCollection<EepromDataRow>(),
                new ObservableCollection<EepromDataRow>(),
                false,
                true,
                0,
                10,
                0
            );
        }

        protected override byte[] GetEepromBytes(int currentIndex, int length)
        {
            // The controller is looked up on every call, so the widget uses whatever controller is
            // registered for its id at that moment; the result gets no null check here.
            return ProductControllersHolder.GetController(WidgetId.ElectronicId).GetEepromBytes(currentIndex, length);
        }

        public override void ToggleSettingsVisible()
        {
            Model.IsSettingVisible = !Model.IsSettingVisible;

            PropagateModelChange(Model);
        }

        protected override void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData)
        {
            // Copies the rows into a new collection, so later changes to the passed list do not
            // reach the model.
            Model.EepromData = new ObservableCollection<EepromDataRow>(eepromData);

            PropagateModelChange(Model);
        }

        public override bool IsEepromCrcValid(List<EepromDataRow> eepromData)
        {
            // Rows that are null or have no bytes are skipped, and the rest are joined in row
            // order; for example, rows of 3 and 2 bytes give a 5-byte array for the structure
            // parse.
            var eepromBytes = eepromData
                .Where(data => data?.Bytes != null)
                .SelectMany(dataRow => dataRow.Bytes)
                .ToArray();

            var eepromStructure = EepromStructureManager.InitializeStructure(eepromBytes);

            return EepromStructureManager.CheckEepromCrc(eepromStructure);
        }

        public override List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite()
        {
            var firstEepromDataRowIndex = Model.EepromData?.FirstOrDefault()?.Index;
            // With no rows, or a first row without an index, the current rows come back unchanged,
            // or an empty list when there is no collection.
            if (firstEepromDataRowIndex == null)
            {
                return Model.EepromData?.ToList() ?? new List<EepromDataRow>();
            }

            // Only the first row is reread from the device and overwritten in place; Array.Copy
            // throws if more bytes come back than that row holds.
            var bytes = GetEepromBytes(firstEepromDataRowIndex.Value, EepromRowLength);
            Array.Copy(bytes, Model.EepromData.First().Bytes, bytes.Length);

            return Model.EepromData?.ToList() ?? new List<EepromDataRow>();
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.WriteEeprom(bool isCrcUpdate)
        {
            // These explicit interface members forward to the base implementations, so the
            // operations stay reachable through the executor interface.
            base.WriteEeprom(isCrcUpdate);
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.DeleteRows(List<EepromDataRow> deleteRows)
        {
            base.DeleteRows(deleteRows);
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.InsertRow(EepromDataRow selectedRow)
        {
            base.InsertRow(selectedRow);
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.ReadEeprom(int startIndex, int numberOfRows)
        {
            base.ReadEeprom(startIndex, numberOfRows);
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.ChangeVectorValuesRowsPerPage(int eepromDataRowsPerPage)
        {
            base.ChangeVectorValuesRowsPerPage(eepromDataRowsPerPage);
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.EepromDataNextPage()
        {
            base.EepromDataNextPage();
        }

        void IGeneralEepromReadWriteViewExecutor<EepromReadoutModel>.EepromDataPreviousPage()
        {
            base.EepromDataPreviousPage();
        }
    }
}
