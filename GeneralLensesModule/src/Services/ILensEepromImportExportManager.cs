using GeneralModuleUi.Dto;

namespace GeneralLensesModule.Services
{
    /// <summary>
    /// Defines possible actions that user can perform over current session
    /// </summary>
    public interface ILensEepromImportExportManager
    {
        /// <summary>
        /// Exports eeprom data to a .csv file
        /// </summary>
        /// <param name="eepromData"></param>
        /// <param name="exportName"></param>
        /// <returns></returns>
        bool ExportEepromDataFile(
            System.Collections.Immutable.ImmutableList<EepromDataRow> eepromData, string exportName = "ExportFile");

        /// <summary>
        /// Imports and returns eeprom data from selected .csv or .txt file
        /// </summary>
        /// <returns></returns>
        System.Collections.Immutable.ImmutableList<EepromDataRow> ImportEepromDataFile();
    }
}
