/*
 * An abstract executor for XPR actuator EEPROM views. Menu actions import raw EEPROM rows, export
 * them, or export the decoded structure through the injected import/export manager. Imported or
 * changed rows are flattened into one byte array and matched to a single supporting structure
 * decoder. The model then stores both the raw rows and the decoded result before the change is
 * propagated. CRC checks and post-write CRC refresh rely on the structure manager and the base
 * class's byte access.
 */
using System.Collections.Generic;
using System.Linq;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Models.Enums;
using GeneralModuleUi.Mvvm.Models;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Services;
using GeneralXprActuatorsModule.Mvvm.Models;
using GeneralXprActuatorsModule.Services;
using GeneralXprActuatorsModule.Services.EepromDecoders;
using GeneralXprActuatorsModule.Utils;
using LorsaLix.Dtos;
using Unity.Attributes;

namespace GeneralXprActuatorsModule.Mvvm.ViewExecutors
{
    public abstract class AbstractXprEepromReadWriteViewExecutor<TModel> : AbstractGeneralEepromReadWriteExecutor<TModel> where TModel : AbstractXprEepromReadWriteModel
    {
        [Dependency]
        public IEepromStructureManager EepromStructureManager { protected get; set; }
        [Dependency]
        public IImportExportManager ImportExportManager { protected get; set; }
        [Dependency]
        public IXprEepromStructureDecoder[] EepromStructureDecoders { private get; set; }

        /// <summary>
        /// Passes the XPR maximum driver EEPROM index and row length to the base, together with two
        /// further fixed values.
        /// </summary>
        protected AbstractXprEepromReadWriteViewExecutor()
            : base(XprConstants.Eeprom.MaxXprDriverEepromIndex, XprConstants.Eeprom.EepromRowLength, 2000, 16)
        {
        }

        public override void ExecuteMenuItem(int actionItemId)
        {
            switch (actionItemId)
            {
                case (int)StandardSubMenuActionItemIds.Import:
                    ImportEepromDataFile();
                    break;

                case (int)StandardSubMenuActionItemIds.Export:
                    // When the product has no serial number, the literal "ExportFile" is used as
                    // the export name instead.
                    ShowExportFailOrSuccessNotification(ImportExportManager.ExportEepromDataFile(Model.EepromData.ToList(), WidgetId.ProductProperties.SerialNumber ?? "ExportFile"));

                    break;

                case (int)XprEepromImportExportSubMenuItemIds.ExportDecodedEeprom:
                    ShowExportFailOrSuccessNotification(ImportExportManager.ExportDecodedEeprom(Model.DecodedEeprom, WidgetId.ProductProperties.SerialNumber ?? "ExportFile"));

                    break;
            }
        }

        private void ImportEepromDataFile()
        {
            var importedEepromData = ImportExportManager.ImportEepromDataFile();

            // A null result from the manager is treated as a failed import, and the model is left
            // untouched.
            if (importedEepromData != null)
            {
                // The order matters: the CRC is validated first, then the rows are decoded and
                // stored in Model.EepromData. Only after that is the visible page rebuilt, because
                // UpdateRenderedEepromData reads the newly stored rows.
                ValidateEepromCrc(importedEepromData.ToList());
                DispatchChangeEepromDataAction(importedEepromData.ToList());
                UpdateRenderedEepromData();
                PropagateModelChange(Model);
                ShowNotification(GeneralModuleUi.Resources.Localization.ImportSuccess, ENotificationType.Success);
            }
            else
            {
                ShowNotification(GeneralModuleUi.Resources.Localization.ImportFailed, ENotificationType.Error);
            }
        }

        protected override void DispatchChangeEepromDataAction(List<EepromDataRow> eepromData)
        {
            // Null rows and rows with null Bytes are skipped, and the remaining bytes are
            // concatenated in list order.
            var dataArray = eepromData.Where(data => data?.Bytes != null).SelectMany(dataRow => dataRow.Bytes).ToArray();

            try
            {
                // SingleOrDefault throws if two or more decoders claim the data. That exception,
                // like any thrown by a decoder, lands in the catch and clears DecodedEeprom.
                var xprEepromStructureDecoder = EepromStructureDecoders.SingleOrDefault(decoder => decoder.IsSupported(dataArray));
                if (xprEepromStructureDecoder == null)
                {
                    ShowNotification(GeneralXprActuatorsModule.Resources.Localization.EepromVersionNotSupportedFailed, ENotificationType.Error);
                }

                // With no matching decoder, an error is shown and the decoded view is cleared, but
                // execution continues.
                Model.DecodedEeprom = xprEepromStructureDecoder != null ? xprEepromStructureDecoder.DecodeEeprom(dataArray) : null;
            }
            catch
            {
                ShowNotification(GeneralXprActuatorsModule.Resources.Localization.DecodeEepromFailed, ENotificationType.Error);
                Model.DecodedEeprom = null;
            }

            // Raw rows are stored even when decoding failed, so import and export of raw data
            // still work.
            Model.EepromData = new System.Collections.ObjectModel.ObservableCollection<EepromDataRow>(eepromData);

            PropagateModelChange(Model);
        }

        private void UpdateRenderedEepromData()
        {
            // Builds the current page, for example offset 32 with 16 rows per page gives rows 32
            // to 47, or fewer if the data ends sooner.
            Model.RenderedEepromData = new System.Collections.ObjectModel.ObservableCollection<EepromDataRow>(Model.EepromData.Skip(Model.EepromDataPageOffset).Take(Model.EepromDataRowsPerPage));
            Model.EepromDataNumberOfRows = Model.EepromData.Count;
        }

        public override void ToggleSettingsVisible()
        {
            Model.IsSettingVisible = !Model.IsSettingVisible;
            PropagateModelChange(Model);
        }

        public override bool IsEepromCrcValid(List<EepromDataRow> eepromData)
        {
            var dataArray = eepromData.Where(data => data?.Bytes != null).SelectMany(dataRow => dataRow.Bytes).ToArray();
            // Uses the same flattening as decoding, so the CRC is checked over exactly the bytes
            // that the decoder sees.
            var eepromStructure = EepromStructureManager.InitializeStructure(dataArray);
            return EepromStructureManager.CheckEepromCrc(eepromStructure);
        }

        public override List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite()
        {
            // An empty EepromData yields no index, and an unchanged copy of the rows is returned.
            var crc8FirstRowIndex = Model.EepromData.FirstOrDefault()?.Index;

            if (!crc8FirstRowIndex.HasValue)
            {
                return Model.EepromData.ToList();
            }

            var crc8EepromBytes = GetEepromBytes(crc8FirstRowIndex.Value, EepromRowLength);
            // Overwrites the first row's existing byte array in place, so that array must be at
            // least as long as the fetched bytes.
            System.Array.Copy(crc8EepromBytes, Model.EepromData.First().Bytes, crc8EepromBytes.Length);

            return Model.EepromData.ToList();
        }

        public override void WriteNewEepromValuesWithCrc(bool isCrcUpdate)
        {
            WriteValues();
        }
    }
}
