using EepromDecodersModule.Dto;
using System.Collections.Generic;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// A decoded lens EEPROM: the header fields and the temperature series.
    /// </summary>
    public class LensEepromStructure
    {
        public LensEepromStructure(List<EepromValue> header, List<TemperatureSeries> temperatureSeries)
        {
            Header = header;
            TemperatureSeries = temperatureSeries;
        }

        public List<EepromValue> Header { get; set; }

        public List<TemperatureSeries> TemperatureSeries { get; set; }
    }
}
