/*
 * Decodes an actuator EEPROM image whose version field reads 1 into named, scaled header values.
 * IsSupported first refuses images whose byte at 0x1160 equals 0x42. It then decodes only the
 * Version entry through the base class's DecodeEepromKeyValues and compares it.
 * DecodeVelrolioHeader passes the full field list to the same routine and wraps the result in
 * VelrolioData. Each field starts where the previous one ends, so the layout runs without gaps
 * from 0x8B00 to the CRC at 0x8BF0.
 */
using System.Collections.Generic;
using System.Linq;
using EepromDecodersModule.Dto;
using EepromDecodersModule.Services;

namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    public class XprEepromStructureDecoderV14S1 : AbstractXprV4EepromDecoder, IXprEepromStructureDecoder
        {
            /// <summary>
            /// One instance serves both the version check and the header layout, so both read the
            /// same offset and match the same name.
            /// </summary>
            private readonly EepromValue Version;

            public XprEepromStructureDecoderV14S1()
            {
                Version = new EepromValue("Version", 0x8B18, 8, EValueType.UnsignedShort, value => value);
            }

            public bool IsSupported(byte[] bytes)
            {
                // A 0x42 here refuses the image before the version is decoded; arrays shorter than
                // 0x1161 bytes throw IndexOutOfRangeException.
                if (bytes[0x1160] == 0x42)
                    return false;
                // First throws InvalidOperationException if no decoded entry carries the Version
                // name.
                var version = (ushort)DecodeEepromKeyValues(bytes, new List<EepromValue> { Version })
                    .First(header => header.Name.Equals(Version.Name)).GetValue();
                return version == 0x1;
            }

            protected override VelrolioData DecodeVelrolioHeader(byte[] bytes)
            {
                // Reserved spans 0x18, so Version begins at 0x8B18. Examples: T75 raw 10 gives 500
                // + 10·10 = 600 us, displacement raw 200 gives 1.0 deg, SAM thermal coefficient
                // raw -5 gives -1.0, and OQC result 0 gives Fail while any other value gives Pass.
                var opticalData = new List<EepromValue>
                {
                    new EepromValue("Reserved", 0x8B00, 0x18, EValueType.SignedInt, value => value),
                    Version,
                    new EepromValue("Serial Number", 0x8B20, 0x40, EValueType.String, value => value),
                    new EepromValue("OQC Result", 0x8B60, 0x8, EValueType.UnsignedShort,
                        value => (ushort)value == 0x00 ? "Fail" : "Pass"),
                    new EepromValue("Nominal T75 Transition [us]", 0x8B68, 0x8, EValueType.UnsignedShort,
                        value => 500 + 0xA * (ushort)value),
                    new EepromValue("Nominal Displacement [deg]", 0x8B70, 0x8, EValueType.UnsignedShort,
                        value => 0.005 * (ushort)value),
                    new EepromValue("SAM Thermal Coefficient [%/100degC]", 0x8b78, 0x8, EValueType.SignedChar,
                        value => 0.2 * (sbyte)value),
                    new EepromValue("RFM Thermal Coefficient [%/100degC]", 0x8b80, 0x8, EValueType.SignedChar,
                        value => 0.2 * (sbyte)value),
                    new EepromValue("Order", 0x8b88, 8, EValueType.SignedChar, value => value),
                    new EepromValue("Axis 0 SAM [deg/A]", 0x8b90, 0x10, EValueType.UnsignedShort,
                        value => 0.001 * (ushort)value),
                    new EepromValue("Axis 0 RFM [Hz]", 0x8bA0, 0x10, EValueType.UnsignedShort,
                        value => 0.004 * (ushort)value, false),
                    new EepromValue("Axis 0 Q-factor", 0x8BB0, 0x10, EValueType.UnsignedShort,
                        value => 0.01 * (ushort)value),
                    new EepromValue("Axis 1 SAM [deg/A]", 0x8BC0, 0x10, EValueType.UnsignedShort,
                        value => 0.001 * (ushort)value),
                    new EepromValue("Axis 1 RFM [Hz]", 0x8BD0, 0x10, EValueType.UnsignedShort,
                        value => 0.004 * (ushort)value, false),
                    new EepromValue("Axis 1 Q-factor", 0x8BE0, 0x10, EValueType.UnsignedShort,
                        value => 0.01 * (ushort)value),
                    new EepromValue("CRC", 0x8bf0, 0x10, EValueType.UnsignedShort, value => value)
                };

                return new VelrolioData(DecodeEepromKeyValues(bytes, opticalData));
            }
        }
    }
