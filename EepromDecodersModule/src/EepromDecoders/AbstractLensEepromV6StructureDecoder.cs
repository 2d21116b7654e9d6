using EepromDecodersModule.Dto;
using System;
using System.Collections.Generic;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// Version 6 layouts: a header of headerLength bits, then the temperature series one after
    /// another. A series is a 14-bit series header followed by its points (MeasurementSeriesPointV2).
    /// </summary>
    public abstract class AbstractLensEepromV6StructureDecoder : AbstractLensEepromDecoder
    {
        /// <summary>
        /// 12 bits of focal power plus 16 bits of current.
        /// </summary>
        private const int MeasurementSeriesPointLength = 28;

        private readonly int _headerLength;

        protected AbstractLensEepromV6StructureDecoder(bool littleEndian, int headerLength) : base(littleEndian)
        {
            _headerLength = headerLength;
        }

        /// <summary>
        /// Reads min(numberOfSeries, maxNumberOfSeries) series of numberOfPoints points each; with
        /// 5 points a series takes 14 + 5 * 28 = 154 bits. The 14-bit series header is skipped.
        /// </summary>
        protected List<TemperatureSeries> DecodeTemperatureSeries(byte[] bytes, int numberOfSeries, int maxNumberOfSeries, int numberOfPoints)
        {
            var bitArray = PreprocessByteArray(bytes);
            var temperatureSeries = new List<TemperatureSeries>();
            for (var i = 0; i < Math.Min(numberOfSeries, maxNumberOfSeries); i++)
            {
                var seriesStartIndex = _headerLength +
                    i * (MeasurementSeriesPointV2.TemperatureSeriesHeaderLength + numberOfPoints * MeasurementSeriesPointLength);
                var measurementSeriesPoints = new List<List<EepromValue>>();
                for (var j = 0; j < numberOfPoints; j++)
                {
                    var point = new MeasurementSeriesPointV2(seriesStartIndex, j * MeasurementSeriesPointLength);
                    DecodeValue(bitArray, point.FocalPower);
                    DecodeValue(bitArray, point.Current);
                    measurementSeriesPoints.Add(new List<EepromValue> { point.FocalPower, point.Current });
                }

                temperatureSeries.Add(new TemperatureSeries(measurementSeriesPoints));
            }

            return temperatureSeries;
        }
    }
}
