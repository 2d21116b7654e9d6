/*
 * Numeric identifiers for device commands and system value registers; each member has an explicit
 * value, so reordering members leaves the numbers unchanged.
 */
namespace GeneralModuleCore.Device
{
    public enum ECommandId
    {
        GetFirmwareIdentification = 0x0001,
        GetStatus = 0x0002,
        StartSelfTest = 0x0003,
        StoreSnapshotConfiguration = 0x0005,
        /// <summary>
        /// Declared after StoreSnapshotConfiguration but numbered one lower; the assigned value
        /// decides the identifier, not the position.
        /// </summary>
        LoadSnapshotConfiguration = 0x0004,
        SetValue = 0x0010,
        GetValue = 0x0011,
        SetMultipleValues = 0x0012,
        GetMultipleValues = 0x0013,
        SetVector = 0x0014,
        GetVector = 0x0015,
    }

    /// <summary>
    /// Registers are grouped by high byte: 0x10xx firmware, 0x20xx board EEPROM, 0x21xx device
    /// EEPROM, 0x26xx vector pattern memory.
    /// </summary>
    public enum ESystemValueRegisters
    {
        DeviceEepromStructure = 0x2100,
        DeviceEepromSubVersion = 0x2101,

        BoardEepromStructure = 0x2000,
        BoardEepromSerialNumber = 0x2001,

        VectorPatternMemory = 0x2600,

        FirmwareId = 0x1000,
        FwBranch = 0x1001,
        FwType = 0x1002,
        FwVersionMajor = 0x1003,
        FwVersionMinor = 0x1004,
        FwBuild = 0x1005,
        FwVersionRevision = 0x1006,
        FwErrorFlag = 0x1007,
    }
}
