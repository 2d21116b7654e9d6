using GeneralLensesModule.Services;

namespace GardasoftDriverModule.Services
{
    /// <summary>
    /// Import and export of the lens EEPROM of the Gardasoft-Driver's lens.
    /// </summary>
    public interface IImportExportManager : ILensEepromImportExportManager
    {
    }
}
