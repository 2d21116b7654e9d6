using EepromDecodersModule.Dto;
using System.Collections.Generic;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// The points of one temperature series; each point is its focal power and current values,
    /// in that order.
    /// </summary>
    public class TemperatureSeries
    {
        public TemperatureSeries(List<List<EepromValue>> measurementSeriesPoints)
        {
            MeasurementSeriesPoints = measurementSeriesPoints;
        }

        public List<List<EepromValue>> MeasurementSeriesPoints { get; set; }
    }
}
