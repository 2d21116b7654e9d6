using System.Collections.Generic;
using System.Collections.Immutable;
using GeneralModuleUi.Dto;

namespace MrE2Module.Services
{
    /// <summary>
    /// Exports the rows of an EEPROM widget to a file the user picks, and imports them back.
    /// </summary>
    public interface IImportExportManager
    {
        /// <summary>
        /// False when no file was picked or it could not be written.
        /// </summary>
        bool ExportEepromDataFile(ImmutableList<EepromDataRow> eepromData);

        /// <summary>
        /// Null when no file was picked, or it is empty or cannot be read as rows.
        /// </summary>
        IEnumerable<EepromDataRow> ImportEepromDataFile();
    }
}
