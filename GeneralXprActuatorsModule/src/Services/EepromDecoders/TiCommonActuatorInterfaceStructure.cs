namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    using System.Collections.Generic;
    using EepromDecodersModule.Dto;

    /// <summary>
    ///     Data class defining the common actuator interface structure of the XprDriver eeprom.
    /// </summary>
    public class TiCommonActuatorInterfaceStructure
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="header">the TI specific eeprom information</param>
        /// <param name="awgDataSets">waveform sampling for force regulated and position controlled operation</param>
        /// <param name="awgEdgeTables">composing arbitrary wave tables out of rising and falling slopes</param>
        public TiCommonActuatorInterfaceStructure(List<EepromValue> header, List<List<EepromValue>> awgDataSets, List<AwgEdgeTable> awgEdgeTables)
        {
            // Lists are kept by reference, so changes by the caller show here. Null lists make the
            // CSV export fail.
            this.Header = header;
            this.AwgDataSets = awgDataSets;
            this.AwgEdgeTables = awgEdgeTables;
        }

        /// <summary>
        ///     the TI specific eeprom information
        /// </summary>
        public List<EepromValue> Header { get; }

        /// <summary>
        ///     waveform sampling for force regulated and position controlled operation
        /// </summary>
        public List<List<EepromValue>> AwgDataSets { get; }

        /// <summary>
        ///     composing arbitrary wave tables out of rising and falling slopes
        /// </summary>
        public List<AwgEdgeTable> AwgEdgeTables { get; }
    }

    /// <summary>
    ///     Data class containing information about arbitrary wave tables of edge tables in the Xpr eeprom.
    /// </summary>
    /// <param name="awgEdgeTableHeader">parameters which are constant for a given edge</param>
    /// <param name="awgEdgeTableData">pattern correction data in resonance mode</param>
    public class AwgEdgeTable
    {
        public AwgEdgeTable(
            List<EepromValue> awgEdgeTableHeader,
            List<EepromValue> awgEdgeTableData)
        {
            // The setters let either list be replaced after construction.
            this.AwgEdgeTableHeader = awgEdgeTableHeader;
            this.AwgEdgeTableData = awgEdgeTableData;
        }

        /// <summary>
        ///     parameters which are constant for a given edge
        /// </summary>
        public List<EepromValue> AwgEdgeTableHeader { get; set; }

        /// <summary>
        ///     pattern correction data in resonance mode
        /// </summary>
        public List<EepromValue> AwgEdgeTableData { get; set; }
    }
}
