/*
 * Builds an EEPROM structure from raw bytes, checks its CRC, and updates that CRC when given a
 * device controller.
 */
using LorsaLix.Device;

namespace GeneralModuleUi.Services
{
    public interface IEepromStructureManager
    {
        IEepromStructure InitializeStructure(byte[] eepromData);
        void UpdateEepromCrc(ISpecificDeviceController controller, IEepromStructure eepromStructure);
        bool CheckEepromCrc(IEepromStructure eepromStructure);
    }
}
