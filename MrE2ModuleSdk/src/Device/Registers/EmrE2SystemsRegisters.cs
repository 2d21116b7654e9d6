namespace MrE2ModuleSdk.Device.Registers
{
    using System.ComponentModel;

    /// <summary>
    /// The system idientyfier for the techincal system.
    /// </summary>
    public enum EmrE2SystemsRegisters
    {
        /// <summary>
        /// S1 static value for X.
        /// </summary>
        [Description("StaticValue")]
        SystemIdS1UsbX = 0x50 + 0x00,

        /// <summary>
        /// S1 static value for Y.
        /// </summary>
        [Description("StaticValue")]
        SystemIdS1UsbY = 0x50 + 0x01,

        /// <summary>
        /// S1 analog input for X.
        /// </summary>
        [Description("AnalogInput")]
        SystemIdS1AnalogInputX = 0x58 + 0x00,

        /// <summary>
        /// S1 analog input for Y.
        /// </summary>
        [Description("AnalogInput")]
        SystemIdS1AnalogInputY = 0x58 + 0x01,

        /// <summary>
        /// S1 signal generator for X.
        /// </summary>
        [Description("SignalGenerator")]
        SystemIdS1SignalGeneratorX = 0x60 + 0x00,

        /// <summary>
        /// S1 signal generator for Y.
        /// </summary>
        [Description("SignalGenerator")]
        SystemIdS1SignalGeneratorY = 0x60 + 0x01,

        /// <summary>
        /// S1 arbitrary vector for X.
        /// </summary>
        [Description("ArbitraryVector")]
        SystemIdS1ArbitraryVectorX = 0x68 + 0x00,

        /// <summary>
        /// S1 arbitrary vector for Y.
        /// </summary>
        [Description("ArbitraryVector")]
        SystemIdS1ArbitraryVectorY = 0x68 + 0x01,

        /// <summary>
        /// S1 flower pattern for X.
        /// </summary>
        [Description("FlowerPattern")]
        SystemIdS1FlowerPatternX = 0x78 + 0x00,

        /// <summary>
        /// S1 flower pattern for Y.
        /// </summary>
        [Description("FlowerPattern")]
        SystemIdS1FlowerPatternY = 0x78 + 0x01,

        /// <summary>
        /// S2 Offset and Scale.
        /// </summary>
        SystemIdS2OffsetAndScaleX = 0x90 + 0x08 + 0x00,

        /// <summary>
        /// S2 Offset and Scale.
        /// </summary>
        SystemIdS2OffsetAndScaleY = 0x90 + 0x08 + 0x01,

        /// <summary>
        /// S3 OF close loop.
        /// </summary>
        SystemIdS3OfCloseLoopX = 0xB0 + 0x08 + 0x00,

        /// <summary>
        /// S3 OF close loop.
        /// </summary>
        SystemIdS3OfCloseLoopY = 0xB0 + 0x08 + 0x01,

        /// <summary>
        /// S3 open loop.
        /// </summary>
        SystemIdS3OpenLoopX = 0xB0 + 0x00,

        /// <summary>
        /// S3 open loop.
        /// </summary>
        SystemIdS3OpenLoopY = 0xB0 + 0x01,

        /// <summary>
        /// S3 angle close loop.
        /// </summary>
        SystemIdS3AngleCloseLoopX = 0xC0 + 0x00,

        /// <summary>
        /// S3 angle cloasa loop.
        /// </summary>
        SystemIdS3AngleCloseLoopY = 0xC0 + 0x01
    }
}
