/*
 * Places the focal power and current fields of one series point relative to the series start plus
 * the point's offset, and scales their raw values.
 */
using EepromDecodersModule.Dto;

namespace EepromDecodersModule.EepromDecoders
{
    public class MeasurementSeriesPointV2
    {
        /// <summary>
        /// Focal power starts this many bytes past the series start and point offset.
        /// </summary>
        public const int TemperatureSeriesHeaderLength = 14;

        public MeasurementSeriesPointV2(int seriesStartIndex, int pointOffset)
        {
            // For example, a raw value of 1000 gives 1000 / 200 - 5 = 0.
            FocalPower = new EepromValue(
                name: "Focal power",
                startIndex: seriesStartIndex + pointOffset + TemperatureSeriesHeaderLength,
                bitLength: 12,
                valueType: EValueType.Uint16,
                func: value => (float)(((ushort)value) / 200.0 - 5));

            // Uses a fixed offset of 26 rather than the header constant. For example, a raw value
            // of 250 gives 2.5.
            Current = new EepromValue(
                name: "Current",
                startIndex: seriesStartIndex + pointOffset + 26,
                bitLength: 16,
                valueType: EValueType.Uint16,
                func: value => (float)(((ushort)value) / 100.0));
        }

        public EepromValue FocalPower { get; set; }

        public EepromValue Current { get; set; }
    }
}
