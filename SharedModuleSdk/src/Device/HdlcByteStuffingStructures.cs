namespace SharedModuleSdk.Device
{
    /// <summary>
    /// Written at frame index 2 and echoed by replies, which the driver uses to match them.
    /// Store is 5 and Load is 4, as the device numbers them; SetValue restarts at 16, so the
    /// members after it are 17–21.
    /// </summary>
    public enum ECommandId
    {
        GetFirmwareIdentification = 1,
        GetStatus,
        StartSelfTest,
        StoreSnapshotConfiguration = 5,
        LoadSnapshotConfiguration = 4,
        SetValue = 16,
        GetValue,
        SetMultipleValues,
        GetMultipleValues,
        SetVector,
        GetVector
    }

    /// <summary>
    /// Sent as a big-endian 16-bit id, so 0x2100 goes out as 0x21 0x00.
    /// </summary>
    public enum ESystemValueRegisters
    {
        MirrorEepromStructure = 0x2100,
        EepromSubVersion = 0x2101,
        PartConfiguration = 0x2102,
        PartConfigurationVersion = 0x2103,
        MaxPositiveCurrent = 0x2104,
        MaxNegativeCurrent = 0x2105,
        TemperatureOffsetA = 0x2106,
        TemperatureGradientA = 0x2107,
        TemperatureOffsetB = 0x2108,
        TemperatureGradientB = 0x2109,
        BoardEepromStructure = 0x2000,
        VectorPatternMemory = 0x2600,
        FirmwareId = 0x1000,
        FwBranch = 0x1001,
        FwType = 0x1002,
        FwVersionMajor = 0x1003,
        FwVersionMinor = 0x1004,
        FwBuild = 0x1005,
        FwVersionRevision = 0x1006,
        FwErrorFlag = 0x1007
    }
}
