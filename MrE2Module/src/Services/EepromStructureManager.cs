using System;
using GeneralModuleCore.Services;
using GeneralModuleUi.Services;
using LorsaLix;
using LorsaLix.Device;
using MrE2ModuleSdk.Device;

namespace MrE2Module.Services
{
    /// <summary>
    /// Computes and checks the two CRCs of an EEPROM image laid out as EepromStructure reads it.
    /// </summary>
    public class EepromStructureManager : IEepromStructureManager
    {
        private readonly ICrcCcittManager _crcCcittManager = new CrcCcittManager();

        public IEepromStructure InitializeStructure(byte[] eepromData)
        {
            // Fewer than 15 bytes cannot hold the version CRC, the versions, the data CRC and the
            // 10 reserved bytes, so the result is null.
            if (eepromData.Length < 15)
            {
                return null;
            }

            return new EepromStructure(eepromData);
        }

        /// <summary>
        /// Writes both CRCs of the structure to the mirror EEPROM of the MR-E-2 controller.
        /// </summary>
        public void UpdateEepromCrc(ISpecificDeviceController deviceController, IEepromStructure structure)
        {
            var controller = (IMrE2ForMr15Dash30DeviceController) deviceController;
            var eepromStructure = (EepromStructure) structure;
            var versionCrc = _crcCcittManager.CrcCcitt8Bit(eepromStructure.Versions);
            controller.SetMirrorEepromBytes(0, new[] {versionCrc});

            // The data CRC is stored high byte first at offsets 3-4, so the little-endian result
            // of GetBytes is reversed.
            var dataCrc = BitConverter.GetBytes(_crcCcittManager.CrcCcitt16Bit(eepromStructure.Data));
            dataCrc.ReverseArray();

            controller.SetMirrorEepromBytes(3, dataCrc);
        }

        public bool CheckEepromCrc(IEepromStructure structure)
        {
            var eepromStructure = structure as EepromStructure;
            // A missing structure counts as invalid.
            if (eepromStructure == null)
            {
                return false;
            }

            var versionCrc = _crcCcittManager.CrcCcitt8Bit(eepromStructure.Versions);
            var dataCrc = _crcCcittManager.CrcCcitt16Bit(eepromStructure.Data);

            return versionCrc == eepromStructure.VersionCrc && dataCrc == eepromStructure.DataCrc;
        }
    }
}
