using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using GeneralLensesModule.Services;
using GeneralLensesModule.Utils;
using GeneralModuleUi;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Services;
using LorsaLix.Dtos;

namespace GeneralLensesModule.Services
{
    /// <summary>
    /// This abstract class contains possible actions that can be performed for importing and exporting for lenses module
    /// In order to override basic function behaviour, please create another Service, responsible for your algorithm
    /// Injected through Unity
    /// </summary>
    public abstract class AbstractLensImportExportManager :
        AbstractImportExportManager,
        ILensEepromImportExportManager
    {
        /// <summary>
        /// Writes EEPROM byte data in specified format to the selected file
        /// </summary>
        /// <param name="eepromData"></param>
        /// <param name="exportName"></param>
        /// <returns></returns>
        public bool ExportEepromDataFile(ImmutableList<EepromDataRow> eepromData,
            string exportName = "ExportFile")
        {
            return ExportIntoFile(
                eepromData,
                CreateExportEepromDataRowsString,
                ".csv",
                "Comma-separated values (.csv)|*.csv",
                exportName
            );
        }

        /// <summary>
        /// Enables to import data from "*.csv" or "*.txt" file with specified format
        /// </summary>
        public ImmutableList<EepromDataRow> ImportEepromDataFile()
        {
            return HandleTxtFiles(ImportFromFile(
                handleFileLine: HandleEepromFileLine,
                fileFilter: "Comma-separated values (.csv)|*.csv|txt files (*.txt)|*.txt",
                fileExtension: ".csv",
                fileDelimiter: GeneralModuleUiConstants.CsvDelimiter
            ));
        }

        /// <summary>
        /// Creates EEPROM data comma-separated values string
        /// </summary>
        /// <param name="eepromData"></param>
        /// <returns></returns>
        private string CreateExportEepromDataRowsString(ImmutableList<EepromDataRow> eepromData)
        {
            var valuesAsString = new System.Text.StringBuilder();
            foreach (var data in eepromData)
            {
                foreach (var dataByte in data.Bytes)
                {
                    // Each byte is written as two upper-case hex digits followed by a space and
                    // the delimiter, e.g. 10 becomes "0A ,".
                    valuesAsString.Append(string.Format("{0:X2} {1}", dataByte, GeneralModuleUiConstants.CsvDelimiter));
                }

                // Drops the delimiter after the last byte of the row, so the row ends with a
                // trailing space instead; an empty row would remove the previous line break
                // instead.
                valuesAsString.Remove(valuesAsString.Length - 1, 1);

                valuesAsString.AppendLine();
            }

            return valuesAsString.ToString();
        }

        /// <summary>
        /// Merges files holding one byte per line into rows of eight bytes
        /// </summary>
        /// <param name="bytes"></param>
        private ImmutableList<EepromDataRow> HandleTxtFiles(ImmutableList<EepromDataRow> bytes)
        {
            if (bytes == null)
                return null;

            // Only a file whose first line holds a single value is treated as one byte per line;
            // the decision rests on the first row alone.
            if (bytes.FirstOrDefault()?.Bytes.Length == 1)
            {
                var eepromData = new System.Collections.Generic.List<EepromDataRow>();
                var maxIndex = bytes.Count - 1;
                // Steps by eight because each merged row holds eight bytes, e.g. 20 single bytes
                // give rows starting at 0, 8 and 16.
                for (var outerIndex = 0; outerIndex < bytes.Count; outerIndex += GeneralLensesModuleConstants.Eeprom.BytesPerRow)
                {
                    eepromData.Add(MergeOneByteEepromRows(bytes, outerIndex, maxIndex));
                }
                return eepromData.ToImmutableList();
            }

            return bytes;
        }

        private EepromDataRow MergeOneByteEepromRows(ImmutableList<EepromDataRow> bytes, int outerIndex, int maxIndex)
        {
            var dataBytes = new byte[GeneralLensesModuleConstants.Eeprom.BytesPerRow];

            for (var enumerationIndex = 0; enumerationIndex < GeneralLensesModuleConstants.Eeprom.BytesPerRow; enumerationIndex++)
            {
                dataBytes[enumerationIndex] = TryToGetByte(enumerationIndex, outerIndex, bytes, maxIndex);
            }

            // The row index is the offset of its first byte, so indices advance by eight.
            return new EepromDataRow(outerIndex, dataBytes);
        }

        private byte TryToGetByte(int enumerationIndex, int outerIndex, ImmutableList<EepromDataRow> bytes, int maxIndex)
        {
            // Past the last imported byte the row is padded with zero, so a final partial row
            // always has eight bytes.
            if (enumerationIndex + outerIndex > maxIndex)
                return 0;

            return bytes[enumerationIndex + outerIndex].Bytes[0];
        }

        /// <summary>
        /// Handles file lines from EEPROM file data
        /// </summary>
        /// <param name="index"></param>
        /// <param name="fields"></param>
        /// <returns></returns>
        private EepromDataRow HandleEepromFileLine(int index, string[] fields)
        {
            var eepromData = new byte[fields.Length];
            // A single field on a line is read as decimal, while multi-field lines are read as
            // hex; the same text "10" therefore gives 10 or 16.
            if (fields.Length == 1)
            {
                // The cast keeps only the low byte, so a value such as 300 becomes 44 without an
                // error.
                eepromData[0] = (byte)int.Parse(fields[0]);
                // With one field the index equals the line number, which HandleTxtFiles later
                // regroups into eight-byte rows.
                return new EepromDataRow(index * fields.Length, eepromData);
            }

            var enumerationIndex = 0;
            foreach (var value in fields)
            {
                eepromData[enumerationIndex] = (byte)int.Parse(value, NumberStyles.HexNumber);
                enumerationIndex++;
            }

            // The index assumes every line has the same field count, e.g. line 2 with 8 fields
            // starts at byte 16.
            return new EepromDataRow(index * fields.Length, eepromData);
        }

        /// <summary>
        /// Imports the data from the file
        /// </summary>
        /// <param name="handleFileLine"></param>
        /// <param name="fileFilter">Valid file filter, for example, import events data '*.bin' or import parameters data '*.ini'</param>
        /// <param name="fileExtension">The allowed extension of the file for example '.bin''</param>
        /// <param name="fileDelimiter"></param>
        /// <returns></returns>
        protected ImmutableList<TType> ImportFromFile<TType>(FileLineFunc<int, string[], TType> handleFileLine, string fileFilter, string fileExtension, char fileDelimiter)
        {
            var filePath = HandleFilePath(fileExtension, fileFilter);

            // A null path means no file was chosen; null is returned so callers can report the
            // import as failed.
            if (filePath == null)
            {
                return null;
            }

            // Parsing failures are routed through HandleParsingExceptions rather than thrown from
            // here.
            return HandleParsingExceptions(() => ReadFileLines(filePath, handleFileLine, new[] { fileDelimiter }).ToImmutableList());
        }
    }
}
