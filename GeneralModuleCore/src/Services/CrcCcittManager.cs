using System;

namespace GeneralModuleCore.Services
{
    /// <summary>
    /// CRC-CCITT checksums, MSB first with no final XOR: the 8-bit one with polynomial x^8 + x^2 + x + 1
    /// (0x07) from 0x00, the 16-bit one with polynomial x^16 + x^12 + x^5 + 1 (0x1021) from 0xFFFF.
    /// </summary>
    public class CrcCcittManager : ICrcCcittManager
    {
        private const byte Polynomial8Bit = 0x07;
        private const ushort Polynomial16Bit = 0x1021;

        public Byte CrcCcitt8Bit(Byte[] data)
        {
            byte crc = 0x00;
            foreach (var dataByte in data)
            {
                crc ^= dataByte;
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 0x80) != 0 ? (byte) ((crc << 1) ^ Polynomial8Bit) : (byte) (crc << 1);
            }

            return crc;
        }

        public UInt16 CrcCcitt16Bit(Byte[] data)
        {
            ushort crc = 0xFFFF;
            foreach (var dataByte in data)
            {
                crc ^= (ushort) (dataByte << 8);
                for (var bit = 0; bit < 8; bit++)
                    crc = (crc & 0x8000) != 0 ? (ushort) ((crc << 1) ^ Polynomial16Bit) : (ushort) (crc << 1);
            }

            return crc;
        }
    }
}
