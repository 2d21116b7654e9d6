using LorsaLix.Device;

namespace MrE2Module.Services
{
    /// <summary>
    /// Parses raw EEPROM bytes into a structure and checks or rewrites its checksum.
    /// </summary>
    public interface IEepromStructureManager
    {
        EepromStructure InitializeStructure(byte[] eepromData);
        void UpdateMirrorEepromCrc(ISpecificDeviceController controller, EepromStructure eepromStructure);
        bool CheckEepromCrc(EepromStructure eepromStructure);
    }
}
