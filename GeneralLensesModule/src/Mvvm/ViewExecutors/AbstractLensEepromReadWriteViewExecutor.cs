/*
 * Shared view-executor logic for lens EEPROM widgets. It imports and exports from the menu through
 * an injected manager, decodes the whole byte image with whichever injected decoder accepts it,
 * and slices the rows shown on the current page. Imported or edited rows go through
 * DispatchChangeEepromDataAction, which replaces Model.EepromData, clears and recomputes
 * Model.DecodedEeprom, then pushes the model to the view. The CRC hooks the base class requires
 * are pass-throughs here, so every row set counts as valid and writes go out without a
 * recalculated checksum.
 */
using System.Collections.Immutable;
using System.Linq;
using EepromDecodersModule.EepromDecoders;
using GeneralLensesModule.Mvvm.Models;
using GeneralLensesModule.Services;
using GeneralLensesModule.Utils;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Services;
using Unity;

namespace GeneralLensesModule.Mvvm.ViewExecutors
{
    /// <summary>
    /// All lenses eeprom read write common logic
    /// </summary>
    /// <typeparam name="TModel"></typeparam>
    public abstract class AbstractLensEepromReadWriteViewExecutor<TModel, TImportExportManager>
        : AbstractGeneralEepromReadWriteExecutor<TModel>
        , ILensEepromReadWriteViewExecutor<TModel>
        where TModel : AbstractLensEepromReadWriteModel
        where TImportExportManager : ILensEepromImportExportManager
    {
        /// <summary>
        /// Unity property injection delivers every registered decoder here.
        /// DispatchChangeEepromDataAction picks the one whose IsSupported accepts the bytes.
        /// </summary>
        [Dependency]
        public ILensEepromStructureDecoder[] LensEepromStructureDecoders { private get; set; }

        /// <summary>
        /// Maps the widget's product type to an EEPROM byte count, read by
        /// GetNumberOfBytesInEeprom.
        /// </summary>
        [Dependency]
        public ILensEepromStructureDeterminationService LensEepromStructureDeterminationService { private get; set; }

        /// <summary>
        /// The concrete manager type is fixed by the subclass's generic argument and resolved by
        /// Unity.
        /// </summary>
        [Dependency]
        public TImportExportManager ImportExportManager { private get; set; }

        public override void ExecuteMenuItem(int actionItemId)
        {
            // Id 1 imports and id 2 exports; any other id does nothing.
            switch (actionItemId)
            {
                case 1:
                    ImportEepromDataFile();
                    break;
                case 2:
                    // The file is named after the widget's serial number, or "ExportFile" when
                    // that is null. The manager's bool result picks the success or error
                    // notification.
                    if (ImportExportManager.ExportEepromDataFile(
                        Model.EepromData.ToImmutableList(),
                        WidgetId.ProductProperties.SerialNumber ?? "ExportFile"))
                    {
                        ShowNotification(
                            GeneralModuleUi.Resources.Localization.ExportSuccess,
                            LorsaLix.Dtos.ENotificationType.Success);
                    }
                    else
                    {
                        ShowNotification(
                            GeneralModuleUi.Resources.Localization.ExportFailed,
                            LorsaLix.Dtos.ENotificationType.Error);
                    }
                    break;
            }
        }

        private void ImportEepromDataFile()
        {
            var data = ImportExportManager.ImportEepromDataFile();
            // A null result counts as failure and leaves the model untouched.
            if (data != null)
            {
                // Each call gets its own list copy of the immutable import.
                ValidateEepromCrc(data.ToList());
                // Dispatch stores and decodes the rows. The page is rebuilt afterwards because it
                // is sliced from Model.EepromData, and the model is then propagated again so the
                // new page and row count reach the view.
                DispatchChangeEepromDataAction(data.ToList());
                UpdateRenderedEepromData();
                PropagateModelChange(Model);

                ShowNotification(GeneralModuleUi.Resources.Localization.ImportSuccess, LorsaLix.Dtos.ENotificationType.Success);
            }
            else
            {
                ShowNotification(GeneralModuleUi.Resources.Localization.ImportFailed, LorsaLix.Dtos.ENotificationType.Error);
            }
        }

        /// <summary>
        /// Offset and page size count rows, so an offset of 16 with 8 rows per page shows rows 16
        /// to 23.
        /// </summary>
        private void UpdateRenderedEepromData()
        {
            // Selecting only the rows of the current page to render on UI
            Model.RenderedEepromData = new System.Collections.ObjectModel.ObservableCollection<EepromDataRow>(
                Model.EepromData
                    .Skip(Model.EepromDataPageOffset)
                    .Take(Model.EepromDataRowsPerPage));
            // Total row count across all pages, not the size of the rendered slice.
            Model.EepromDataNumberOfRows = Model.EepromData.Count;
        }

        public override void ToggleSettingsVisible()
        {
            Model.IsSettingVisible = !Model.IsSettingVisible;
            PropagateModelChange(Model);
        }

        public int GetNumberOfBytesInEeprom()
        {
            // The result also goes to UpdateMaxEepromIndex before it is returned, so asking for
            // the size updates the base class's index bound as well.
            var numberOfBytes = LensEepromStructureDeterminationService.GetMaximumNumberOfBytesInEeprom(WidgetId.ProductProperties.Type.Type);
            UpdateMaxEepromIndex(numberOfBytes);

            return numberOfBytes;
        }

        protected override void DispatchChangeEepromDataAction(System.Collections.Generic.List<EepromDataRow> eepromData)
        {
            Model.EepromData =
                new System.Collections.ObjectModel.ObservableCollection<EepromDataRow>(eepromData);
            // Null rows and rows without bytes are skipped, and the rest are joined in row order,
            // e.g. two 8-byte rows give a 16-byte image.
            var dataArray = eepromData.Where(data => data != null && data.Bytes != null).SelectMany(dataRow => dataRow.Bytes).ToArray();
            // Cleared first so that a missing or failed decode never leaves the previous structure
            // in place.
            Model.DecodedEeprom = null;
            if (dataArray.Length > 0)
            {
                // SingleOrDefault throws if two decoders accept the same bytes. It yields null
                // when none does, which leaves DecodedEeprom null.
                var decoder = LensEepromStructureDecoders.SingleOrDefault(decode => decode.IsSupported(dataArray));
                try
                {
                    Model.DecodedEeprom = decoder?.DecodeEeprom(dataArray);
                }
                catch (System.ArgumentOutOfRangeException)
                {
                    // Fewer rows than the structure spans (e.g. the first 4 rows of a version 6.2
                    // lens) are shown undecoded, and the read still finishes.
                }
            }
            PropagateModelChange(Model);
        }

        #region CRC

        /// <summary>
        /// No CRC is kept for lens EEPROMs in this class: nothing is updated here, and
        /// IsEepromCrcValid reports every row set as valid.
        /// </summary>
        protected override void UpdateEepromCrc(IEepromStructure eepromStructure)
        {
        }

        public override bool IsEepromCrcValid(System.Collections.Generic.List<EepromDataRow> eepromData)
        {
            return true;
        }

        public override System.Collections.Generic.List<EepromDataRow> GetEepromDataWithUpdatedCrcAfterWrite()
        {
            var startIndex = Model.EepromData.FirstOrDefault()?.Index;
            // With no rows there is no start index, so the empty list is returned as is.
            if (!startIndex.HasValue)
            {
                return Model.EepromData.ToList();
            }

            // Fetches EepromRowLength bytes from the first row's index and copies them over that
            // row's existing array, changing the model's row in place.
            var updatedCrcBytes = GetEepromBytes(startIndex.Value, EepromRowLength);
            System.Array.Copy(updatedCrcBytes, Model.EepromData.First().Bytes, updatedCrcBytes.Length);

            return Model.EepromData.ToList();
        }

        /// <summary>
        /// The isCrcUpdate flag is not consulted; the values are written as they are.
        /// </summary>
        public override void WriteNewEepromValuesWithCrc(bool isCrcUpdate)
        {
            WriteValues();
        }
        #endregion

        /// <summary>
        /// Size, row width and reparse interval come from the module constants; only the message
        /// size varies per subclass.
        /// </summary>
        protected AbstractLensEepromReadWriteViewExecutor(int bytesPerMessage)
            : base(GeneralLensesModuleConstants.Eeprom.EepromSize, GeneralLensesModuleConstants.Eeprom.BytesPerRow, GeneralLensesModuleConstants.Eeprom.ReparseInterval, bytesPerMessage) { }

        #region INTERFACE IMPLEMENTATION
        /// <summary>
        /// These explicit implementations satisfy the interface by forwarding to the base class's
        /// members.
        /// </summary>
        void IGeneralEepromReadWriteViewExecutor<TModel>.WriteEeprom(bool isCrcUpdate) => base.WriteEeprom(isCrcUpdate);
        void IGeneralEepromReadWriteViewExecutor<TModel>.DeleteRows(System.Collections.Generic.List<EepromDataRow> deleteRows) => base.DeleteRows(deleteRows);
        void IGeneralEepromReadWriteViewExecutor<TModel>.InsertRow(EepromDataRow selectedRow) => base.InsertRow(selectedRow);
        void IGeneralEepromReadWriteViewExecutor<TModel>.ReadEeprom(int startIndex, int numberOfRows) => base.ReadEeprom(startIndex, numberOfRows);
        void IGeneralEepromReadWriteViewExecutor<TModel>.ChangeVectorValuesRowsPerPage(int eepromDataRowsPerPage) => base.ChangeVectorValuesRowsPerPage(eepromDataRowsPerPage);
        void IGeneralEepromReadWriteViewExecutor<TModel>.EepromDataNextPage() => base.EepromDataNextPage();
        void IGeneralEepromReadWriteViewExecutor<TModel>.EepromDataPreviousPage() => base.EepromDataPreviousPage();
        #endregion
    }
}
