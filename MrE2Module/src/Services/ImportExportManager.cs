using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using GeneralModuleUi;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Services;
using Unity;

namespace MrE2Module.Services
{
    /// <summary>
    /// EEPROM rows in CSV files: one row per line, its bytes as two hex digits separated by the CSV
    /// delimiter, so line n holds the row at byte 8 * n.
    /// </summary>
    public class ImportExportManager : AbstractImportExportManager, IImportExportManager
    {
        private const int BytesPerRow = 8;

        [Dependency]
        public IFileHandlerManager FileHandlerManager { private get; set; }

        [Dependency]
        public IFileSystemProviderManager FileSystemProviderManager { private get; set; }

        public bool ExportEepromDataFile(ImmutableList<EepromDataRow> eepromData)
        {
            var filePath = FileHandlerManager.GetFilePathWithSaveFileDialog();
            if (filePath == null)
            {
                return false;
            }

            var csv = string.Concat(eepromData.Select(row =>
                string.Join(GeneralModuleUiConstants.CsvDelimiter.ToString(), row.Bytes.Select(value => value.ToString("X2")))
                + "\n"));

            // A file that cannot be written gives false, like a failed parse on import.
            return HandleParsingExceptions(() =>
            {
                FileSystemProviderManager.WriteToFile(filePath, csv);
                return true;
            });
        }

        public IEnumerable<EepromDataRow> ImportEepromDataFile()
        {
            var filePath = FileHandlerManager.GetFilePathWithOpenFileDialog();
            if (filePath == null || FileSystemProviderManager.IsFileEmpty(filePath))
            {
                return null;
            }

            return HandleParsingExceptions(() => ReadFileLines(filePath, (index, fields) =>
                    new EepromDataRow(index * BytesPerRow,
                        fields.Select(value => byte.Parse(value.Trim(), NumberStyles.HexNumber)).ToArray()),
                new[] {GeneralModuleUiConstants.CsvDelimiter}).ToList());
        }
    }
}
