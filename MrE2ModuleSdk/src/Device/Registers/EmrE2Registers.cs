namespace MrE2ModuleSdk.Device.Registers
{
    using System.ComponentModel;

    /// <summary>
    /// The available registers for the device.
    /// </summary>
    public enum EmrE2Registers
    {
        // eepromSystem0Register
        /// <summary>
        /// Register PartConfiguration.
        /// Resource located in EEPRON.
        /// </summary>
        PartConfiguration = 0x2100 + 0x02,

        /// <summary>
        /// Register PartConfigurationVersion.
        /// Resource locatet in EEPRON.
        /// </summary>
        PartConfigurationVersion = 0x2100 + 0x03,

        /// <summary>
        /// Register MaxPositiveCurrent.
        /// Resource locatet in EEPRON.
        /// </summary>
        MaxPositiveCurrent = 0x2100 + 0x04,

        /// <summary>
        /// Register MaxNegativeCurrent.
        /// Resource locatet in EEPRON.
        /// </summary>
        MaxNegativeCurrent = 0x2100 + 0x05,

        /// <summary>
        /// Register TemperatureOffsetA.
        /// Resource locatet in EEPRON.
        /// </summary>
        TemperatureOffsetA = 0x2100 + 0x06,

        /// <summary>
        /// Register TemperatureGradientA.
        /// Resource locatet in EEPRON.
        /// </summary>
        TemperatureGradientA = 0x2100 + 0x07,

        /// <summary>
        /// Register TemperatureOffsetB.
        /// Resource locatet in EEPRON.
        /// </summary>
        TemperatureOffsetB = 0x2100 + 0x08,

        /// <summary>
        /// Register TemperatureGradientB.
        /// Resource locatet in EEPRON.
        /// </summary>
        TemperatureGradientB = 0x2100 + 0x09,

        /// <summary>
        /// Register MirrorEepromLock.
        /// Resource locatet in EEPRON.
        /// </summary>
        [Description("float")]
        MirrorEepromLock = 0x2100 + 0x0a,

        /// <summary>
        /// Register ReparseEeprom.
        /// Resource locatet in EEPRON.
        /// </summary>
        ReparseEeprom = 0x2100 + 0x0b,

        // boardSystem0Register
        /// <summary>
        /// Register BoardEepromLock.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        BoardEepromLock = 0x2000 + 0x00,

        // system1Register
        /// <summary>
        /// Register InputSignalStageSystemX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        InputSignalStageSystemX = 0x4000 + 0x00,

        /// <summary>
        /// Register InputConditioningStageSystemX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        InputConditioningStageSystemX = 0x4000 + 0x01,

        /// <summary>
        /// Register ControlModeStageSystemX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        ControlModeStageSystemX = 0x4000 + 0x02,

        /// <summary>
        /// Register OutputConditioningStageSystemX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        OutputConditioningStageSystemX = 0x4000 + 0x03,

        /// <summary>
        /// Register OutputSignalStageSystemX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        OutputSignalStageSystemX = 0x4000 + 0x04,

        /// <summary>
        /// Register InputSignalStageSystemY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        InputSignalStageSystemY = 0x4000 + 0x05,

        /// <summary>
        /// Register InputConditioningSystemY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        InputConditioningSystemY = 0x4000 + 0x06,

        /// <summary>
        /// Register ControlModeStageSystemY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        ControlModeStageSystemY = 0x4000 + 0x07,

        /// <summary>
        /// Register OutputConditioningStageSystemY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        OutputConditioningStageSystemY = 0x4000 + 0x08,

        /// <summary>
        /// Register OutputSignalStageSystemY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        OutputSignalStageSystemY = 0x4000 + 0x09,

        // system2Register
        /// <summary>
        /// Register Ism002CurrentX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002CurrentX = 0x5000 + 0x00,

        /// <summary>
        /// Register Ism002CurrentY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002CurrentY = 0x5100 + 0x00,

        /// <summary>
        /// Register Ism002OfX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002OfX = 0x5000 + 0x01,

        /// <summary>
        /// Register Ism002OfY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002OfY = 0x5100 + 0x01,

        /// <summary>
        /// Register Ism002AngleX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002AngleX = 0x5000 + 0x02,

        /// <summary>
        /// Register Ism002AngleY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism002AngleY = 0x5100 + 0x02,

        // system3Register
        /// <summary>
        /// Register Ism004WaveformUnitX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004WaveformUnitX = 0x6000 + 0x00,

        /// <summary>
        /// Register Ism004WaveformUnitY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004WaveformUnitY = 0x6100 + 0x00,

        /// <summary>
        /// Register Ism004WaveformRunX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004WaveformRunX = 0x6000 + 0x01,

        /// <summary>
        /// Register Ism004WaveformRunY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004WaveformRunY = 0x6100 + 0x01,

        /// <summary>
        /// Register Ism004ShapeX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004ShapeX = 0x6000 + 0x02,

        /// <summary>
        /// Register Ism004ShapeY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism004ShapeY = 0x6100 + 0x02,

        /// <summary>
        /// Register Ism004FrequencyX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004FrequencyX = 0x6000 + 0x03,

        /// <summary>
        /// Register Ism004FrequencyY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004FrequencyY = 0x6100 + 0x03,

        /// <summary>
        /// Register Ism004AmplitudeX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004AmplitudeX = 0x6000 + 0x04,

        /// <summary>
        /// Register Ism004AmplitudeY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004AmplitudeY = 0x6100 + 0x04,

        /// <summary>
        /// Register Ism004OffsetX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004OffsetX = 0x6000 + 0x05,

        /// <summary>
        /// Register Ism004OffsetY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004OffsetY = 0x6100 + 0x05,

        /// <summary>
        /// Register Ism004PhaseDelayX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004PhaseDelayX = 0x6000 + 0x06,

        /// <summary>
        /// Register Ism004PhaseDelayY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism004PhaseDelayY = 0x6100 + 0x06,

        // system4Register
        /// <summary>
        /// Register Ism005VpuUnitX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuUnitX = 0x6800 + 0x00,

        /// <summary>
        /// Register Ism005VpuRunX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuRunX = 0x6800 + 0x01,

        /// <summary>
        /// Register Ism005VpuStartIndexX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuStartIndexX = 0x6800 + 0x02,

        /// <summary>
        /// Register Ism005VpuEndIndexX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuEndIndexX = 0x6800 + 0x03,

        /// <summary>
        /// Register Ism005VpuFrequencyX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuFrequencyX = 0x6800 + 0x04,

        /// <summary>
        /// Register Ism005VpuMinimumFrequencyX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuMinimumFrequencyX = 0x6800 + 0x05,

        /// <summary>
        /// Register Ism005VpuMaximumFrequencyX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuMaximumFrequencyX = 0x6800 + 0x06,

        /// <summary>
        /// Register Ism005VpuRegCntX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuRegCntX = 0x6800 + 0x07,

        /// <summary>
        /// Register Ism005VpuUnitY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuUnitY = 0x6900 + 0x00,

        /// <summary>
        /// Register Ism005VpuRunY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuRunY = 0x6900 + 0x01,

        /// <summary>
        /// Register Ism005VpuStartIndexY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuStartIndexY = 0x6900 + 0x02,

        /// <summary>
        /// Register Ism005VpuEndIndexY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuEndIndexY = 0x6900 + 0x03,

        /// <summary>
        /// Register Ism005VpuFrequencyY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuFrequencyY = 0x6900 + 0x04,

        /// <summary>
        /// Register Ism005VpuMinimumFrequencyY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuMinimumFrequencyY = 0x6900 + 0x05,

        /// <summary>
        /// Register Ism005VpuMaximumFrequencyY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Ism005VpuMaximumFrequencyY = 0x6900 + 0x06,

        /// <summary>
        /// Register Ism005VpuRegCntY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        Ism005VpuRegCntY = 0x6900 + 0x07,

        // system5Register
        /// <summary>
        /// Register Icm001ScaleX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Icm001ScaleX = 0x9800 + 0x00,

        /// <summary>
        /// Register Icm001ScaleY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Icm001ScaleY = 0x9900 + 0x00,

        /// <summary>
        /// Register Icm001OffsetX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Icm001OffsetX = 0x9800 + 0x01,

        /// <summary>
        /// Register Icm001OffsetY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Icm001OffsetY = 0x9900 + 0x01,

        // system6Register
        /// <summary>
        /// Register Cmm002PGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002PGainX = 0xb800 + 0x01,

        /// <summary>
        /// Register Cmm002IGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002IGainX = 0xb800 + 0x02,

        /// <summary>
        /// Register Cmm002DGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002DGainX = 0xb800 + 0x03,

        /// <summary>
        /// Register Cmm002PGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002PGainY = 0xb900 + 0x01,

        /// <summary>
        /// Register Cmm002IGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002IGainY = 0xb900 + 0x02,

        /// <summary>
        /// Register Cmm002DGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm002DGainY = 0xb900 + 0x03,

        // system7Register
        /// <summary>
        /// Register Cmm003PGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003PGainX = 0xc000 + 0x01,

        /// <summary>
        /// Register Cmm003IGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003IGainX = 0xc000 + 0x02,

        /// <summary>
        /// Register Cmm003DGainX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003DGainX = 0xc000 + 0x03,

        /// <summary>
        /// Register Cmm003PGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003PGainY = 0xc100 + 0x01,

        /// <summary>
        /// Register Cmm003IGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003IGainY = 0xc100 + 0x02,

        /// <summary>
        /// Register Cmm003DGainY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Cmm003DGainY = 0xc100 + 0x03,

        // system8Register
        /// <summary>
        /// Register Osm001CurrentLimitX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001CurrentLimitX = 0xe800 + 0x00,

        /// <summary>
        /// Register Osm001CurrentLimitY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001CurrentLimitY = 0xe900 + 0x00,

        /// <summary>
        /// Register Osm001OutputCurrentX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001OutputCurrentX = 0xe800 + 0x02,

        /// <summary>
        /// Register Osm001OutputCurrentY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001OutputCurrentY = 0xe900 + 0x02,

        /// <summary>
        /// Register Osm001AverageLimitPeriodX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001AverageLimitPeriodX = 0xe800 + 0x03,

        /// <summary>
        /// Register Osm001AverageLimitPeriodY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001AverageLimitPeriodY = 0xe900 + 0x03,

        /// <summary>
        /// Register Osm001AverageLimitSumX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001AverageLimitSumX = 0xe800 + 0x04,

        /// <summary>
        /// Register Osm001AverageLimitSumY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001AverageLimitSumY = 0xe900 + 0x04,

        /// <summary>
        /// Register Osm001CooldownPeriodX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001CooldownPeriodX = 0xe800 + 0x05,

        /// <summary>
        /// Register Osm001CooldownPeriodY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        Osm001CooldownPeriodY = 0xe900 + 0x05,

        // system9Register
        /// <summary>
        /// Register ActualOutputOpticalFeedbackX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        ActualOutputOpticalFeedbackX = 0x2300,

        /// <summary>
        /// Register ActualOutputOpticalFeedbackY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        ActualOutputOpticalFeedbackY = 0x2301,

        /// <summary>
        /// Register ActualOutputAngleX.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        ActualOutputAngleX = 0x2302,

        /// <summary>
        /// Register ActualOutputAngleY.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("float")]
        ActualOutputAngleY = 0x2303,

        // system10Register
        /// <summary>
        /// Register DeviceTemperature.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        DeviceTemperature = 0x2200 + 0x00,

        /// <summary>
        /// Register ProxyTemperature.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        ProxyTemperature = 0x2200 + 0x01,

        /// <summary>
        /// Register DeviceTemperatureTreshlod.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        DeviceTemperatureTreshlod = 0x2200 + 0x02,

        /// <summary>
        /// Register ProxyTemperatureTreshlod.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        ProxyTemperatureTreshlod = 0x2200 + 0x03,

        // system13Register
        /// <summary>
        /// Register AvailableSnapshots.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        AvailableSnapshots = 0x2700 + 0x00,

        /// <summary>
        /// Register StartupSnapshot.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        StartupSnapshot = 0x2700 + 0x01,

        /// <summary>
        /// Register SnapshotMemoryPersistenceSave.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        SnapshotMemoryPersistenceSave = 0x2700 + 0x02,

        /// <summary>
        /// Register VpuPersistenceSave.
        /// Resource locatet in MRE2_B_1.
        /// </summary>
        [Description("int")]
        VpuPersistenceSave = 0x2600 + 0x00,
    }
}
