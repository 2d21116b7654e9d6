/*
 * Decodes a raw EEPROM image from an XPR actuator into named, converted fields. DecodeEeprom
 * builds the result from two parts read from the same byte array: a TI common actuator interface
 * structure decoded here, and a Velrolio header that each subclass decodes. The TI part begins
 * with a fixed 256-bit header. Its start and count fields then locate an array of fixed-size AWG
 * data sets and an array of fixed-size AWG edge tables, and each edge table is followed by a
 * variable run of data bytes. Every field is an EepromValue with a name, bit position, width,
 * value type and conversion, and the inherited DecodeEepromKeyValues turns such a list into
 * decoded values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EepromDecodersModule.Dto;
using EepromDecodersModule.EepromDecoders;

namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    /// <summary>
    /// Owns the TI layout and all of its offsets, so a subclass only has to supply the Velrolio
    /// header decoding.
    /// </summary>
    public abstract class AbstractXprV4EepromDecoder : AbstractEepromDecoder
    {
        /// <summary>
        /// Size in bits of one edge-table slot: a 112-bit header, an 8192-bit data area and a
        /// 16-bit checksum at 8304. Table i therefore begins i × 8320 bits after the first.
        /// </summary>
        private const int EdgeTableLength = 8320;
        /// <summary>
        /// Size in bits of one AWG data set: the last field, the checksum at 240 with width 16,
        /// ends exactly at 256. Set i therefore begins i × 256 bits after the first.
        /// </summary>
        private const int AwgDataSetLength = 256;

        /// <summary>
        /// Receives the whole byte array, not a slice, so the subclass must use absolute positions.
        /// </summary>
        protected abstract VelrolioData DecodeVelrolioHeader(byte[] bytes);

        /// <summary>
        /// Because of argument order, the TI structure is decoded before the Velrolio header. This
        /// class passes no state from the first decode to the second.
        /// </summary>
        public XprEepromStructure DecodeEeprom(byte[] bytes)
        {
            return new XprEepromStructure(
                DecodeTiCommonActuatorInterfaceStructure(bytes),
                DecodeVelrolioHeader(bytes)
            );
        }

        /// <summary>
        /// Protected, so only subclasses that implement DecodeVelrolioHeader can build a decoder.
        /// </summary>
        protected AbstractXprV4EepromDecoder() : base(true)
        {
        }

        /// <summary>
        /// The header has to be decoded first, because its four location fields decide where the
        /// data sets and edge tables are read from.
        /// </summary>
        protected TiCommonActuatorInterfaceStructure DecodeTiCommonActuatorInterfaceStructure(byte[] bytes)
        {
            // The list returned here is stored as-is in the result, so callers see the raw header
            // values.
            var tiStructureHeader = DecodeTiStructureHeader(bytes);

            // Lookups match the exact field name. Renaming an entry in DecodeTiStructureHeader
            // without updating these strings makes First throw InvalidOperationException. The
            // start values are byte addresses, which the callee converts to bits.
            var awgDataSets = DecodeEepromAwgDataSets(bytes,
                (ushort) tiStructureHeader.First(header => header.Name.Equals("AWG Data Set Start")).GetValue(),
                (ushort) tiStructureHeader
                    .First(header => header.Name.Equals("Number of AWG Data Sets")).GetValue());

            // A count of zero skips the loop in the callee and yields an empty list.
            var edgeTables = DecodeEepromAwgEdgeTables(bytes,
                (ushort) tiStructureHeader
                    .First(header => header.Name.Equals("AWG Edge Table Start")).GetValue(),
                (ushort) tiStructureHeader
                    .First(header => header.Name.Equals("Number of AWG Edge Tables")).GetValue());

            return new TiCommonActuatorInterfaceStructure(tiStructureHeader, awgDataSets, edgeTables);
        }

        /// <summary>
        /// Fixed header at the start of the image. Positions are absolute bit offsets from byte 0,
        /// and each field ends where the next begins, up to the checksum ending at bit 256. Every
        /// conversion returns the raw value unchanged.
        /// </summary>
        private List<EepromValue> DecodeTiStructureHeader(byte[] bytes)
        {
            return DecodeEepromKeyValues(bytes,
                new List<EepromValue>
                {
                    new EepromValue("Manufacturer ID", 0, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Model Number (Velrolio Revision)", 16, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("(TI) Revision", 32, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Configuration Register", 48, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Reserved_1", 64, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Temperature Register", 80, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Status Register", 96, 32,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("AWG Data Set Start", 128, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Number of AWG Data Sets", 144, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("AWG Edge Table Start", 160, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Number of AWG Edge Tables", 176, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Reserved_2", 192, 48,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value),
                    new EepromValue("Checksum", 240, 16,
                        EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value)
                });
        }

        /// <summary>
        /// numberOfDataSets is the edge table count here. For each table the fixed header fields
        /// are decoded first; then its Edge Table Length and word size decide how many data bytes
        /// are read from bit 112 of the slot.
        /// </summary>
        private List<AwgEdgeTable> DecodeEepromAwgEdgeTables(byte[] bytes, int startIndex, int numberOfDataSets)
        {
            // Converts the byte address from the header into a bit offset, the unit every field
            // position here uses. For example, a start of 64 bytes becomes 512 bits when
            // BitsInByte is 8.
            startIndex *= BitsInByte;
            var edgeTables = new List<AwgEdgeTable>();
            for (var i = 0; i < numberOfDataSets; i++)
            {
                // AWC # and Type map zero to the first label and any nonzero value to the second.
                var edgeTableData = DecodeEepromKeyValues(bytes,
                    new List<EepromValue>
                    {
                        new EepromValue("AWC #", startIndex + i * EdgeTableLength, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "Axis 0" : "Axis 1"),
                        new EepromValue("Frame Rate [Hz]", startIndex + i * EdgeTableLength + 8, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Temperature [°C]", startIndex + i * EdgeTableLength + 16, 16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Type", startIndex + i * EdgeTableLength + 32, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "Uncompressed" : "Compressed"),
                        new EepromValue("Edge Table Word Size [bytes]",
                            startIndex + i * EdgeTableLength + 40, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Reserved_1", startIndex + i * EdgeTableLength + 48, 48,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Edge Table Length", startIndex + i * EdgeTableLength + 96, 16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Checksum",
                            startIndex + i * EdgeTableLength + 8304,
                            16, EepromDecodersModule.Dto.EValueType.UnsignedInteger, value => value)
                    });

                // Both sizing values are read back by name from the list just decoded, so they
                // must keep these exact names above.
                var tableLength =
                    (ushort) edgeTableData.First(header => header.Name.Equals("Edge Table Length")).GetValue();
                // The word size counts bytes, which is why the position math below multiplies it
                // by BitsInByte.
                var dataWordSize =
                    (ushort) edgeTableData
                        .First(header => header.Name.Equals("Edge Table Word Size [bytes]")).GetValue();
                // A single flat list holds every byte of the table; entry and byte indices survive
                // only in each value's name.
                var data = new List<EepromValue>();
                // Reads tableLength entries of dataWordSize bytes each, one byte per EepromValue.
                // A length or word size of zero leaves data empty.
                for (var j = 0;
                    j < tableLength;
                    j++)
                {
                    // k starts at 1, so the offset subtracts one before scaling, and the first
                    // byte of an entry sits at its start.
                    for (var k = 1; k <= dataWordSize; k++)
                    {
                        // Worked position with BitsInByte 8, startIndex 2048 bits, table i = 1,
                        // word size 2, entry j = 2 and byte k = 2: 2048 + 8320 + 112 + 2·2·8 + 1·8
                        // = 10520. Each byte is decoded alone as a one-element list, and First
                        // takes its only result.
                        data.Add(DecodeEepromKeyValues(bytes, new List<EepromValue>
                        {
                            new EepromValue("Edge Table Data " + j + " Half Word " + k, startIndex +
                                                                                        i * EdgeTableLength +
                                                                                        112 +
                                                                                        j * dataWordSize * BitsInByte +
                                                                                        (k - 1) * BitsInByte, 8,
                                EepromDecodersModule.Dto.EValueType.NumeralString, value => value)
                        }).First());
                    }
                }

                // Pairs the decoded header values with the flat byte list for this table.
                edgeTables.Add(new AwgEdgeTable(edgeTableData, data));
            }

            return edgeTables;
        }

        /// <summary>
        /// Decodes numberOfDataSets consecutive 256-bit records. Where a field needs one, the
        /// conversion lambda scales the raw field into the unit named in brackets.
        /// </summary>
        private List<List<EepromValue>> DecodeEepromAwgDataSets(byte[] bytes, int startIndex, int numberOfDataSets)
        {
            // Same byte-to-bit conversion as for the edge tables, so the header start field is a
            // byte address in both cases.
            startIndex *= BitsInByte;
            var eepromAwgDataSets = new List<List<EepromValue>>();
            for (var i = 0; i < numberOfDataSets; i++)
            {
                // Conversions traced: Clock Width raw 4 gives (4 + 1) × 40 = 200; Dac Gain raw 64
                // gives 64 / 128 = 0.5; Subframe Filter raw 3 gives 180; Subframe Delay raw 1000
                // gives 20000, computed as UInt64 after Convert.ToUInt64. Output Select and both
                // invert flags treat any nonzero value as the second label.
                var decodedValues = DecodeEepromKeyValues(bytes,
                    new List<EepromValue>
                    {
                        new EepromValue("AWC #", startIndex + i * AwgDataSetLength, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "Axis 0" : "Axis 1"),
                        new EepromValue("Frame Rate [Hz]", startIndex + i * AwgDataSetLength + 8, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Temperature [°C]", startIndex + i * AwgDataSetLength + 16, 16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Reserved_1", startIndex + i * AwgDataSetLength + 32, 32,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Output Select", startIndex + i * AwgDataSetLength + 64, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "DAC" : "PWM"),
                        new EepromValue("Clock Width [ns]", startIndex + i * AwgDataSetLength + 72, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value + 1) * 40),
                        new EepromValue("Fixed Output Value", startIndex + i * AwgDataSetLength + 80, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Dac Gain", startIndex + i * AwgDataSetLength + 88, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) / 128d),
                        new EepromValue("Dac Offset", startIndex + i * AwgDataSetLength + 96, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Ramp Length", startIndex + i * AwgDataSetLength + 104, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Segment Length", startIndex + i * AwgDataSetLength + 112, 16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Invert PWM A", startIndex + i * AwgDataSetLength + 128, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "not inverted" : "inverted"),
                        new EepromValue("Invert PWM B", startIndex + i * AwgDataSetLength + 136, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) == 0 ? "not inverted" : "inverted"),
                        new EepromValue("Subframe Filter Value [us]",
                            startIndex + i * AwgDataSetLength + 144, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) * 60),
                        new EepromValue("Reserved_2", startIndex + i * AwgDataSetLength + 152, 8,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Subframe Delay Value [ns]",
                            startIndex + i * AwgDataSetLength + 160, 32,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => Convert.ToUInt64(value) * 20),
                        new EepromValue("Subframe Watchdog [us]", startIndex + i * AwgDataSetLength + 192,
                            16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => ((ushort) value) * 60),
                        new EepromValue("Reserved_3", startIndex + i * AwgDataSetLength + 208, 32,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value),
                        new EepromValue("Checksum", startIndex + i * AwgDataSetLength + 240, 16,
                            EepromDecodersModule.Dto.EValueType.UnsignedInteger,
                            value => value)
                    }
                );
                // Each set is kept as a plain list in declaration order, not wrapped in a type
                // like AwgEdgeTable.
                eepromAwgDataSets.Add(decodedValues);
            }

            return eepromAwgDataSets;
        }
    }
}
