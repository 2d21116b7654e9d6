namespace LorsaLix.Device
{
    /// <summary>
    /// Contains actions specific for app device transporter.
    /// </summary>
    public interface ISpecificDeviceTransporter : IDeviceTransporter
    {
        /// <summary>
        /// Gets EEPROM LUT version.
        /// </summary>
        int GetEepromVersion();


        /// <summary>
        /// Gets the EEPROM sub-version.
        /// </summary>
        int GetEepromSubVersion();


        /// <summary>
        /// Gets the active board firmware unique identifier.
        /// </summary>
        int GetBoardFirmwareId();


        /// <summary>
        /// Gets the active board firmware branch.
        /// </summary>
        int GetBoardFirmwareBranch();


        /// <summary>
        /// Gets the active board firmware type.
        /// </summary>
        char GetBoardFirmwareType();


        /// <summary>
        /// Gets the active board firmware major version.
        /// </summary>
        int GetBoardFirmwareMajorVersion();


        /// <summary>
        /// Gets the active board firmware minor version.
        /// </summary>
        int GetBoardFirmwareMinorVersion();


        /// <summary>
        /// Gets the active board firmware revision version.
        /// </summary>
        int GetBoardFirmwareRevisionVersion();


        /// <summary>
        /// Gets the active board firmware build version.
        /// </summary>
        int GetBoardFirmwareBuildVersion();
    }
}
