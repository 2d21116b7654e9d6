/*
 * Wraps raw EEPROM bytes in a structure object for the EEPROM interfaces, and the manager creates
 * each structure from a byte array.
 */
using GeneralModuleUi.Services;
using LorsaLix.Device;

namespace XprDriver.Services
{
    /// <summary>
    /// Updating the CRC writes nothing, and the check always passes.
    /// </summary>
    public class XprDriverEepromStructureManager : IEepromStructureManager
    {
        public IEepromStructure InitializeStructure(byte[] eepromData)
        {
            return new XprDriverEepromStructure(eepromData);
        }

        public void UpdateEepromCrc(ISpecificDeviceController controller, IEepromStructure eepromStructure)
        {
        }

        public bool CheckEepromCrc(IEepromStructure eepromStructure)
        {
            return true;
        }
    }

    public class XprDriverEepromStructure : IEepromStructure
    {
        public XprDriverEepromStructure(byte[] eepromData)
        {
            // The copy keeps the structure apart from the caller's array, so later changes to the
            // input do not reach Data; a null array throws here.
            Data = new byte[eepromData.Length];
            eepromData.CopyTo(Data, 0);
        }

        public byte[] Data { get; set; }
    }
}
