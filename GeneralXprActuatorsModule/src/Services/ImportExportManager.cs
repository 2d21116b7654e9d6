/*
 * Moves EEPROM contents between the program and files. Raw row bytes go to and from a .bstr binary
 * file, and a decoded EEPROM structure is written as a two-column .csv text. Choosing the path,
 * reading and writing are done by base-class calls. This class flattens rows into one byte stream,
 * splits a byte stream back into fixed-length rows, and lays out the CSV sections.
 */
namespace GeneralXprActuatorsModule.Services
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using EepromDecodersModule.Dto;
    using GeneralModuleCore.Resources;
    using GeneralModuleUi.Dto;
    using GeneralModuleUi.Services;
    using GeneralXprActuatorsModule.Services.EepromDecoders;
    using GeneralXprActuatorsModule.Utils;

    /// <summary>
    ///     Service for opening/saving files
    /// </summary>
    public class ImportExportManager : AbstractImportExportManager, IImportExportManager
    {
        /// <inheritdoc />
        public bool ExportEepromDataFile(List<EepromDataRow> eepromData, string exportName)
        {
            // Rows that are null or carry no bytes are skipped, and the rest are joined in list
            // order. Row offsets are not written, so an import rebuilds them from byte position
            // alone.
            var dataArray = eepromData.Where(data => data?.Bytes != null).SelectMany(dataRow => dataRow.Bytes).ToArray();
            return base.ExportIntoFile(dataArray, ".bstr", "Basic string or binary string (.bstr)|*.bstr", exportName);
        }

        /// <inheritdoc />
        public List<EepromDataRow> ImportEepromDataFile()
        {
            var filePath = base.HandleFilePath(".bstr", "Basic string or binary string (.bstr)|*.bstr");

            var dataList =
                new List<EepromDataRow>();

            // A null result from the guarded read ends the import with null rather than an empty
            // list.
            var byteArray = base.HandleParsingExceptions(() => base.ReadFileContent(filePath));

            if (byteArray == null)
            {
                return null;
            }

            // Each row takes EepromRowLength bytes and uses its start position as its offset. With
            // a length of 16 and a 40-byte file, rows start at 0, 16 and 32.
            for (var i = 0; i < byteArray.Length; i += XprConstants.Eeprom.EepromRowLength)
            {
                try
                {
                    var chunk = new byte[XprConstants.Eeprom.EepromRowLength];
                    // A short final chunk keeps the zero-filled tail of the new array, so in the
                    // example above the last row holds 8 file bytes followed by 8 zero bytes.
                    if (i + XprConstants.Eeprom.EepromRowLength > byteArray.Length)
                    {
                        System.Array.Copy(byteArray, i, chunk, 0, byteArray.Length - i);
                    }
                    else
                    {
                        chunk = GeneralModuleCoreConstants.SubArray(byteArray, i, XprConstants.Eeprom.EepromRowLength);
                    }

                    dataList.Add(new EepromDataRow(i, chunk));
                }
                catch
                {
                    // Any failure while building a row throws away the rows built so far and
                    // returns null instead of a partial list.
                    return null;
                }
            }

            return dataList;
        }

        /// <inheritdoc />
        public bool ExportDecodedEeprom(XprEepromStructure decodedEeprom, string serialNumber)
        {
            var stringBuilder = new StringBuilder();

            stringBuilder.AppendLine("Velrolio Data");
            // Every value becomes a "Name,value" line using the value's string form, and section
            // titles are single-field lines. The order of the calls below (Velrolio data, then the
            // TI header, data sets and edge tables) is the order in the file.
            decodedEeprom.VelrolioData.EepromValues.ForEach(value => { stringBuilder.AppendLine($"{value.Name}{','}{value}"); });
            stringBuilder.AppendLine("TI Common Actuator Interface Structure");
            stringBuilder.AppendLine("Header");
            decodedEeprom.TiCommonActuatorInterfaceStructure.Header.ForEach(value => { stringBuilder.AppendLine($"{value.Name}{','}{value}"); });
            stringBuilder.AppendLine("AWG Data Sets");
            decodedEeprom.TiCommonActuatorInterfaceStructure.AwgDataSets.ForEach(dataSet =>
            {
                stringBuilder.AppendLine("AWG DataSet");
                dataSet.ForEach(value => { stringBuilder.AppendLine($"{value.Name}{','}{value}"); });
            });
            stringBuilder.AppendLine("AWG Edge Tables");
            decodedEeprom.TiCommonActuatorInterfaceStructure.AwgEdgeTables.ForEach(awgEdgeTable =>
            {
                stringBuilder.AppendLine("AWG Edge Table");
                stringBuilder.AppendLine("Edge Table Header");
                awgEdgeTable.AwgEdgeTableHeader.ForEach(value => { stringBuilder.AppendLine($"{value.Name}{','}{value}"); });
                stringBuilder.AppendLine("Edge Table Data");
                awgEdgeTable.AwgEdgeTableData.ForEach(value => { stringBuilder.AppendLine($"{value.Name}{','}{value}"); });
            });
            
            // The text is passed to the file unchanged, and the serial number is used as the
            // export name.
            return base.ExportIntoFile(stringBuilder.ToString(), s => s, ".csv", "Comma-separated values (.csv)|*.csv", serialNumber);
        }
    }
}
