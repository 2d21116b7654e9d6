using System.ComponentModel;

namespace XprDriverModuleSdk.Device.Registers
{
    /// <summary>
    /// Enumerable of the register IDs as int and the type of the returning values as description.
    /// </summary>
    public enum XprDriverRegisters
    {
        /// <summary>
        /// This is for the temperature readout value in °C.
        /// </summary>
        [Description("int")]
        DeviceTemperature = 0x2200,

        /// <summary>
        /// This is for the Input Signal Stage System for Channel0.
        /// </summary>
        [Description("int")]
        InputSignalStageSystemChannel0 = 0x4000,

        /// <summary>
        /// This is for the Input Signal Stage System for Channel1.
        /// </summary>
        [Description("int")]
        InputSignalStageSystemChannel1 = 0x4005,

        /// <summary>
        /// This is for the SystemIdS1ArbitraryVector for Channel0.
        /// </summary>
        [Description("int")]
        SystemIdS1ArbitraryVectorChannel0 = 0x0068,

        /// <summary>
        /// This is for Arbitrary Vector Unit for Channel0.
        /// </summary>
        [Description("int")]
        Ism005VpuUnitChannel0 = 0x6800,

        /// <summary>
        /// This is for Arbitrary Vector Running for Channel0.
        /// </summary>
        [Description("int")]
        Ism005VpuRunChannel0 = 0x6801,

        /// <summary>
        /// This is for Arbitrary Vector StartIndex for Channel0.
        /// </summary>
        [Description("int")]
        Ism005VpuStartIndexChannel0 = 0x6802,

        /// <summary>
        /// This is for Arbitrary Vector EndIndex for Channel0.
        /// </summary>
        [Description("int")]
        Ism005VpuEndIndexChannel0 = 0x6803,

        /// <summary>
        /// This is for Arbitrary Vector Frequency for Channel0.
        /// </summary>
        [Description("float")]
        Ism005VpuFrequencyChannel0 = 0x6804,

        /// <summary>
        /// This is for Arbitrary Vector Minimum Frequency for Channel0.
        /// </summary>
        [Description("float")]
        Ism005VpuMinimumFrequencyChannel0 = 0x6805,

        /// <summary>
        /// This is for Arbitrary Vector Maximum Frequency for Channel0.
        /// </summary>
        [Description("float")]
        Ism005VpuMaximumFrequencyChannel0 = 0x6806,

        /// <summary>
        /// This is for Arbitrary Vector RegCnt for Channel0.
        /// </summary>
        [Description("int")]
        Ism005VpuRegCntChannel0 = 0x6807,

        /// <summary>
        /// This is for the SystemIdS1ArbitraryVector for Channel1.
        /// </summary>
        [Description("int")]
        SystemIdS1ArbitraryVectorChannel1 = 0x0069,

        /// <summary>
        /// This is for Arbitrary Vector Unit for Channel1.
        /// </summary>
        [Description("int")]
        Ism005VpuUnitChannel1 = 0x6900,

        /// <summary>
        /// This is for Arbitrary Vector Running for Channel1.
        /// </summary>
        [Description("int")]
        Ism005VpuRunChannel1 = 0x6901,

        /// <summary>
        /// This is for Arbitrary Vector StartIndex for Channel1.
        /// </summary>
        [Description("int")]
        Ism005VpuStartIndexChannel1 = 0x6902,

        /// <summary>
        /// This is for Arbitrary Vector EndIndex for Channel1.
        /// </summary>
        [Description("int")]
        Ism005VpuEndIndexChannel1 = 0x6903,

        /// <summary>
        /// This is for Arbitrary Vector Frequency for Channel1.
        /// </summary>
        [Description("float")]
        Ism005VpuFrequencyChannel1 = 0x6904,

        /// <summary>
        /// This is for Arbitrary Vector Minimum Frequency for Channel1.
        /// </summary>
        [Description("float")]
        Ism005VpuMinimumFrequencyChannel1 = 0x6905,

        /// <summary>
        /// This is for Arbitrary Vector Maximum Frequency for Channel1.
        /// </summary>
        [Description("float")]
        Ism005VpuMaximumFrequencyChannel1 = 0x6906,

        /// <summary>
        /// This is for Arbitrary Vector RegCnt for Channel1.
        /// </summary>
        [Description("int")]
        Ism005VpuRegCntChannel1 = 0x6907
    }
}
