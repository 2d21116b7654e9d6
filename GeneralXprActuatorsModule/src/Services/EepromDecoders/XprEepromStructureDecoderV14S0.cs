/*
 * Decodes one EEPROM layout variant. IsSupported selects it by a single marker byte. Only the
 * Velrolio header is read with its own field table, which is handed to the base decoder's
 * DecodeEepromKeyValues and wrapped in VelrolioData.
 */
using EepromDecodersModule.Dto;
using System.Collections.Generic;
using GeneralXprActuatorsModule.Resources;

namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    /// <summary>
    /// Decoder for EEPROM images whose byte 4448 holds 66; only the Velrolio header layout is
    /// overridden here, the rest comes from the V4 base decoder.
    /// </summary>
    public class XprEepromStructureDecoderV14S0 : AbstractXprV4EepromDecoder, IXprEepromStructureDecoder
    {
        public bool IsSupported(byte[] bytes)
        {
            // The array must hold at least 4449 bytes; otherwise the indexer throws instead of
            // returning false.
            return bytes[4448] == 66;
        }

        protected override VelrolioData DecodeVelrolioHeader(byte[] bytes)
        {
            // The entries are laid end to end: each start value plus its length gives the next
            // start, e.g. 35584 + 64 = 35648. Each lambda scales the raw value: T75 raw 5 gives
            // 500, displacement raw 250 gives 1.0, thermal coefficient raw -10 gives -2.0, SAM raw
            // 256 gives 2.0, RFM raw 510 gives 2.0, and Q-factor raw 7 gives 3.5. OQC reads Fail
            // for 0 and Pass for anything else.
            List<EepromValue> keyValues = new List<EepromValue>()
            {
                //Standardized Velrolio Header
                new EepromValue("Serial Number", 35584, 64, EValueType.String, value => value),
                new EepromValue("OQC Result", 35648, 8, EValueType.UnsignedShort, value => (ushort)value == 0 ? "Fail" : "Pass"),
                new EepromValue("Nominal T75 Transition [us]", 35656, 8, EValueType.UnsignedShort, value => 100 * (ushort)value),
                new EepromValue("Nominal Displacement [deg]", 35664, 8, EValueType.UnsignedShort, value => 0.004 * (ushort)value),
                new EepromValue("SAM Thermal Coefficient [%/100degC]", 35672, 8, EValueType.SignedChar, (value) => ((sbyte) value) / 5.0),
                new EepromValue("RFM Thermal Coefficient [%/100degC]", 35680, 8, EValueType.SignedChar, (value) => ((sbyte) value) / 5.0),

                new EepromValue("Axis 0 SAM [deg/A]", 35688, 8, EValueType.UnsignedShort, value => ((ushort)value)/128.0),
                new EepromValue("Axis 0 RFM [Hz]", 35696, 16, EValueType.UnsignedShort, value => ((ushort)value)/255.0, false),
                new EepromValue("Axis 0 Q-factor", 35712, 8, EValueType.UnsignedShort, value => ((ushort)value)/2.0),

                new EepromValue("Axis 1 SAM [deg/A]", 35720, 8, EValueType.UnsignedShort, value => ((ushort)value)/128.0),
                new EepromValue("Axis 1 RFM [Hz]", 35728, 16, EValueType.UnsignedShort, value => ((ushort)value)/255.0, false),
                new EepromValue("Axis 1 Q-factor", 35744, 8, EValueType.UnsignedShort, value => ((ushort)value)/2.0),
                new EepromValue("CRC", 35752, 16, EValueType.UnsignedShort, value => value),
            };

            return new VelrolioData(DecodeEepromKeyValues(bytes, keyValues));
        }
    }
}
