using GeneralLensesModule.Services;
using GeneralLensesModule.Utils;

namespace GardasoftDriverModule.Services
{
    public class LensEepromStructureDeterminationService : ILensEepromStructureDeterminationService
    {
        /// <summary>
        /// Every lens on a Gardasoft-Driver has the lens EEPROM of the lens modules' size.
        /// </summary>
        public int GetMaximumNumberOfBytesInEeprom(string productType)
        {
            return GeneralLensesModuleConstants.Eeprom.EepromSize;
        }
    }
}
