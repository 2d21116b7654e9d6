/*
 * Adds the MR-E-2 pieces to the generic EEPROM executor. It fixes the row length at 8 bytes and
 * takes the reparse wait from MrE2Constants, leaving bytesPerMessage at its default so each device
 * call reads one row. It injects a device controller holder for subclasses and handles import and
 * export from the context menu through the injected IImportExportManager.
 */
using System.Collections.Immutable;
using System.Linq;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using MrE2Module.Holders;
using MrE2Module.Resources.Localization;
using MrE2Module.Services;
using MrE2Module.Utils;
using LorsaLix.Dtos;
using Unity;

namespace MrE2Module.Mvvm.ViewExecutors
{
    /// <summary>
    /// The MR-E-2 part of the EEPROM widgets: rows of 8 bytes, the controllers of the MR-E-2
    /// electronics, and import and export through the context menu. Reading, editing, paging and
    /// writing are the framework's AbstractGeneralEepromReadWriteExecutor.
    /// </summary>
    public abstract class AbstractEepromReadWriteViewExecutor<TModel> : AbstractGeneralEepromReadWriteExecutor<TModel>
        where TModel : AbstractEepromReadWriteModel
    {
        [Dependency]
        public IMrE2ForMr15Dash30DeviceControllerHolder ProductControllersHolder { protected get; set; }

        private IImportExportManager _importExportManager;

        [Dependency] public IImportExportManager ImportExport
        {
            set => _importExportManager = value;
        }

        protected AbstractEepromReadWriteViewExecutor(int maxEepromIndex)
            : base(maxEepromIndex, 8, MrE2Constants.EepromMirror.ReparseEepromInterval)
        {
        }

        public override void ExecuteMenuItem(int actionItemId)
        {
            // Menu ids 1 and 2 are import and export; any other id does nothing.
            switch (actionItemId)
            {
                //import action
                case 1:
                    ImportEepromDataFile();
                    break;

                //export action
                case 2:
                    // Exports every row in Model.EepromData, not just the rendered page; a false
                    // result shows the failure warning.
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
            var import = _importExportManager.ImportEepromDataFile();

            // A null result counts as a failed import. A CRC mismatch only warns; the imported
            // rows are still loaded and rendered.
            if (import != null)
            {
                ValidateEepromCrc(import.ToList());
                DispatchChangeEepromDataAction(import.ToList());
                UpdateRenderedEepromData();
                PropagateModelChange(Model);

                ShowNotification(Localization.ImportSuccess, ENotificationType.Success, 5000);
            }
            else
            {
                ShowNotification(Localization.ImportFailed, ENotificationType.Warning, 5000);
            }
        }
    }
}
