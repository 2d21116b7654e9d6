/*
 * Decodes actuator EEPROM images whose version field reads 2 or 3 into named, scaled header
 * values. IsSupported refuses an image whose byte at 0x1160 equals 0x42, then decodes just the
 * Version entry and checks it. DecodeVelrolioHeader lays out the whole header and hands it to the
 * base class's DecodeEepromKeyValues, wrapping the result in VelrolioData. The layout matches
 * XprEepromStructureDecoderV14S1, except that its first 0x18 units are split into a 0x10 reserved
 * field and a 0x8 OQC temperature field.
 */
using System.Collections.Generic;
using System.Linq;
using EepromDecodersModule.Dto;
using EepromDecodersModule.Services;
using GeneralXprActuatorsModule.Services.EepromDecoders;

namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    public class XprEepromStructureDecodersV14 : AbstractXprV4EepromDecoder, IXprEepromStructureDecoder
    {
        /// <summary>
        /// Kept as one instance so IsSupported and DecodeVelrolioHeader read the version from the
        /// same offset and match it by the same name.
        /// </summary>
        private readonly EepromValue Version;

        public XprEepromStructureDecodersV14()
        {
            // The identity converter keeps the raw unsigned short, which IsSupported casts back to
            // ushort for its comparison.
            Version = new EepromValue("Version", 0x8B18, 8, EValueType.UnsignedShort, value => value);
        }

        public bool IsSupported(byte[] bytes)
        {
            // Checked before decoding, so such images are refused even when their version would
            // match; arrays shorter than 0x1161 bytes throw here.
            if (bytes[0x1160] == 0x42)
                return false;
            var version = (ushort) DecodeEepromKeyValues(bytes, new List<EepromValue> { Version })
                .First(header => header.Name.Equals(Version.Name)).GetValue();
            // Version 1 is accepted only by XprEepromStructureDecoderV14S1, so the two decoders
            // never both accept the same image.
            return version == 0x02 || version == 0x03;
        }

        protected override VelrolioData DecodeVelrolioHeader(byte[] bytes)
        {
            // OQC Temperature is stored relative to 20, so raw 5 gives 25 °C. The RFM entries
            // scale by 0.004, so raw 500 gives 2.0 Hz, and they pass an extra false argument that
            // the other entries omit. Q-factor raw 250 gives 2.5.
            var opticalData = new List<EepromValue>
            {
                new EepromValue("Reserved", 0x8B00, 0x10, EValueType.UnsignedShort, value => value),
                new EepromValue("OQC Temperature [°C]", 0x8B10, 0x8, EValueType.SignedInt, value => (int) value + 20),
                Version,
                new EepromValue("Serial Number", 0x8B20, 0x40, EValueType.String, value => value),
                new EepromValue("OQC Result", 0x8B60, 0x8, EValueType.UnsignedShort,
                    value => (ushort) value == 0x00 ? "Fail" : "Pass"),
                new EepromValue("Nominal T75 Transition [us]", 0x8B68, 0x8, EValueType.UnsignedShort,
                    value => 500 + 0xA * (ushort) value),
                new EepromValue("Nominal Displacement [deg]", 0x8B70, 0x8, EValueType.UnsignedShort,
                    value => 0.005 * (ushort) value),
                new EepromValue("SAM Thermal Coefficient [%/100degC]", 0x8b78, 0x8, EValueType.SignedChar,
                    value => 0.2 * (sbyte) value),
                new EepromValue("RFM Thermal Coefficient [%/100degC]", 0x8b80, 0x8, EValueType.SignedChar,
                    value => 0.2 * (sbyte) value),
                new EepromValue("Order", 0x8b88, 8, EValueType.SignedChar, value => value),
                new EepromValue("Axis 0 SAM [deg/A]", 0x8b90, 0x10, EValueType.UnsignedShort,
                    value => 0.001 * (ushort) value),
                new EepromValue("Axis 0 RFM [Hz]", 0x8bA0, 0x10, EValueType.UnsignedShort,
                    value => 0.004 * (ushort) value, false),
                new EepromValue("Axis 0 Q-factor", 0x8BB0, 0x10, EValueType.UnsignedShort,
                    value => 0.01 * (ushort) value),
                new EepromValue("Axis 1 SAM [deg/A]", 0x8BC0, 0x10, EValueType.UnsignedShort,
                    value => 0.001 * (ushort) value),
                new EepromValue("Axis 1 RFM [Hz]", 0x8BD0, 0x10, EValueType.UnsignedShort,
                    value => 0.004 * (ushort) value, false),
                new EepromValue("Axis 1 Q-factor", 0x8BE0, 0x10, EValueType.UnsignedShort,
                    value => 0.01 * (ushort) value),
                new EepromValue("CRC", 0x8bf0, 0x10, EValueType.UnsignedShort, value => value)
            };

            // CRC is decoded as a plain value; nothing here checks it against the other fields.
            return new VelrolioData(DecodeEepromKeyValues(bytes, opticalData));
        }
    }
}
