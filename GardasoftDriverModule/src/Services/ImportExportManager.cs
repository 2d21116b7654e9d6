using GeneralLensesModule.Services;

namespace GardasoftDriverModule.Services
{
    /// <summary>
    /// The lens EEPROM as CSV or text files, as the lens modules import and export it.
    /// </summary>
    public class ImportExportManager : AbstractLensImportExportManager, IImportExportManager
    {
    }
}
