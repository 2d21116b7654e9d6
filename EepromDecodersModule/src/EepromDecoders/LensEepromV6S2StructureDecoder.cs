/*
 * Reads lens EEPROM images of layout version 6, subversion 2 by describing a 276-bit header as a
 * table of bit fields and handing that table to the base class's decoding. IsSupported looks only
 * at the version and subversion fields: it decodes them into the shared definitions on the base
 * decoder and reads them back from there. DecodeEeprom decodes the header first, because the
 * number of temperature series to read comes from one of its fields, and then reads the series.
 * DecodeEepromHeader stops after the header.
 */
using EepromDecodersModule.Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// The 276 passed to the base equals the end of the last header field, "Number of series",
    /// which starts at bit 272 and is 4 bits wide.
    /// </summary>
    public class LensEepromV6S2StructureDecoder : AbstractLensEepromV6StructureDecoder
    {
        /// <summary>
        /// Header fields in bit order, each with its name, start bit, bit length, value type and a
        /// conversion applied to the raw value; most fields start where the one before ends, such
        /// as the four currents at 130, 140, 150 and 160, each 10 bits wide.
        /// </summary>
        private List<EepromValue> EepromHeader;

        /// <summary>
        /// The Version and SubVersion entries are new objects built from the shared definitions'
        /// name, position, type and conversion, so the table holds its own instances apart from the
        /// ones IsSupported decodes into.
        /// </summary>
        public LensEepromV6S2StructureDecoder() : base(true, 276)
        {
            // Conversions turn raw integers into scaled values: Drift Parameter Temperature raw
            // 300 gives 300 / 10 - 10 = 20.0; Drift Gain Tempco raw 500 gives 500 / 1250000 -
            // 0.0004 = 0; Drift time constant 1 raw 100 gives 5.0; Drift time constant 3 raw 511
            // gives 10220; Number of series stores the count minus one, so its 4 bits give 1 to
            // 16.
            EepromHeader = new List<EepromValue>
            {
                new EepromValue(
                    "Version CRC",
                    0,
                    8,
                    EValueType.Int,
                    value => value),
                new EepromValue(AbstractLensEepromDecoder.Version.Name, AbstractLensEepromDecoder.Version.StartIndex, AbstractLensEepromDecoder.Version.BitLength, AbstractLensEepromDecoder.Version.ValueType, AbstractLensEepromDecoder.Version.Func),
                new EepromValue(AbstractLensEepromDecoder.SubVersion.Name, AbstractLensEepromDecoder.SubVersion.StartIndex, AbstractLensEepromDecoder.SubVersion.BitLength, AbstractLensEepromDecoder.SubVersion.ValueType, AbstractLensEepromDecoder.SubVersion.Func),
                new EepromValue(
                    "DataCRC",
                    24,
                    16,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "DataAddress",
                    40,
                    8,
                    EValueType.Int,
                    value => value),

                new EepromValue(
                    "Serial number",
                    48,
                    64,
                    EValueType.String,
                    value => value),
                new EepromValue(
                    "Part configuration",
                    112,
                    8,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Part Configuration Version",
                    120,
                    8,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Hall sensor range",
                    128,
                    2,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Max positive current",
                    130,
                    10,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Max negative current",
                    140,
                    10,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Absolute max positive current",
                    150,
                    10,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Absolute max negative current",
                    160,
                    10,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Max damage temperature",
                    170,
                    7,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Min operating temperature",
                    177,
                    8,
                    EValueType.Int,
                    value => value),
                new EepromValue(
                    "Drift Parameter Temperature",
                    185,
                    10,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 10.0 - 10.0)),
                new EepromValue(
                    "Drift Gain Tempco",
                    195,
                    10,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 1250000.0 - 0.0004)),
                new EepromValue(
                    "Drift Gain 1",
                    205,
                    10,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 100000.0)),
                new EepromValue(
                    "Drift Gain 2",
                    215,
                    10,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 100000.0)),
                new EepromValue(
                    "Drift Gain 3",
                    225,
                    10,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 100000.0)),
                new EepromValue(
                    "Drift time constant 1 up",
                    235,
                    9,
                    EValueType.Uint16,
                    value => (float)((ushort)value/20.0)),
                new EepromValue(
                    "Drift time constant 1 down",
                    244,
                    9,
                    EValueType.Uint16,
                    value => (float)((ushort)value / 20.0)),
                new EepromValue(
                    "Drift time constant 2",
                    253,
                    9,
                    EValueType.Uint16,
                    value => (ushort) value),
                new EepromValue(
                    "Drift time constant 3",
                    262,
                    9,
                    EValueType.Uint16,
                    value => (ushort)value*20),
                new EepromValue(
                    "Number of series",
                    272,
                    4,
                    EValueType.Uint16,
                    value => (ushort)value + 1)
            };
        }

        public override bool IsSupported(byte[] bytes)
        {
            // Both version checks read from this one bit array, so the bytes are preprocessed only
            // once.
            BitArray bitArray = PreprocessByteArray(bytes);
            DecodeValue(bitArray, AbstractLensEepromDecoder.Version);
            DecodeValue(bitArray, AbstractLensEepromDecoder.SubVersion);
            // The decoded values are read back from the shared definitions, so this check depends
            // on the two DecodeValue calls above having run on these bytes; anything other than
            // exactly 6 and 2 is rejected.
            return (ushort)AbstractLensEepromDecoder.Version.GetValue() == 6 &&
                   (ushort)AbstractLensEepromDecoder.SubVersion.GetValue() == 2;
        }

        public override LensEepromStructure DecodeEeprom(byte[] bytes)
        {
            var eepromValues = DecodeEepromKeyValues(bytes, EepromHeader);
            // Single looks up the entry by name in the decoded list and throws if no entry, or
            // more than one, carries that name; the table above holds exactly one.
            var numberOfSeries = eepromValues.Single(eepromValue => eepromValue.Name.Equals("Number of series")).GetValue();
            // Series reading is given the announced count, the at most 10 series the layout holds
            // and the 5 points of each; the count comes from the already scaled header value, so
            // it is at least 1.
            var temperatureSeries = DecodeTemperatureSeries(bytes, (int)numberOfSeries, 10, 5);

            // The result pairs the full header list, series count included, with the decoded
            // series.
            return new LensEepromStructure(eepromValues, temperatureSeries);
        }

        public override List<EepromValue> DecodeEepromHeader(byte[] bytes)
        {
            // Uses the same table as DecodeEeprom but reads no series, so the series count is
            // never used here.
            return DecodeEepromKeyValues(bytes, EepromHeader);
        }
    }
}
