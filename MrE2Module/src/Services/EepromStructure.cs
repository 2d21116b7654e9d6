using System;
using GeneralModuleUi.Services;
using LorsaLix;

namespace MrE2Module.Services
{
    public class EepromStructure : IEepromStructure
    {
        /// <summary>
        /// Layout: byte 0 is the version CRC, bytes 1-2 are the versions, bytes 3-4 are the data
        /// CRC high byte first, then the data, then 10 reserved bytes. For 1024 bytes, Data covers
        /// 5..1013 (1009 bytes) and the reserved bytes are 1014..1023; a shorter image, such as an
        /// imported part, ends with its reserved bytes too.
        /// </summary>
        public EepromStructure(byte[] eepromData)
        {
            VersionCrc = eepromData[0];
            
            Version = (ushort) ((eepromData[2] & 0b00000011) << 8 | eepromData[1]);
            SubVersion = (byte) (eepromData[2] & 0b11111100);

            var dataCrc = new byte[2];
            Array.Copy(eepromData, 3, dataCrc, 0, dataCrc.Length);
            
            dataCrc.ReverseArray();
            DataCrc = BitConverter.ToUInt16(dataCrc, 0);

            Versions = new[] {eepromData[1], eepromData[2]};

            Data = new byte[eepromData.Length - 5 - 10];
            Array.Copy(eepromData, 5, Data, 0, Data.Length);

            CustomerReserved = new byte[10];
            Array.Copy(eepromData, eepromData.Length - CustomerReserved.Length, CustomerReserved, 0, CustomerReserved.Length);
        }

        // Eeprom structure
        public byte VersionCrc { get; set; }
        public ushort Version { get; set; }

        public byte SubVersion { get; set; }

        public byte[] Versions { get; set; }

        public ushort DataCrc { get; set; }

        public byte[] Data { get; set; }

        public byte[] CustomerReserved { get; set; }
    }
}
