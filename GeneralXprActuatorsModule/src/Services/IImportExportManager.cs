/*
 * Exports and imports raw EEPROM rows, with the export name defaulting to ExportFile, and exports
 * a decoded structure tagged with a serial number.
 */
using System.Collections.Generic;
using GeneralXprActuatorsModule.Services.EepromDecoders;
using GeneralModuleUi.Dto;

namespace GeneralXprActuatorsModule.Services
{
    public interface IImportExportManager
    {
        bool ExportEepromDataFile(List<EepromDataRow> eepromData, string exportName = "ExportFile");
        List<EepromDataRow> ImportEepromDataFile();
        bool ExportDecodedEeprom(XprEepromStructure decodedEeprom, string serialNumber);
    }
}
