namespace MrE2ModuleSdk.Utils
{
    /// <summary>
    /// Shared device constants. IsDevelopment is a mutable static field, so any caller can change
    /// it for the whole process.
    /// </summary>
    public static class MrE2ModuleSdkConstants
    {
        /// <summary>
        /// Allows debugging session 
        /// </summary>
        public static bool IsDevelopment;

        /// <summary>
        /// Unlock value to write to eeprom
        /// </summary>
        public const float MirrorEepromUnlockValue = 0.434995f;

        /// <summary>
        /// Unlock value to write on board eeprom
        /// </summary>
        public const float BoardEepromUnlockValue = 0.778396f;

        /// <summary>
        /// The constant that represents no serial number for a device 
        /// </summary>
        public const string NoDeviceSerialNumber = "\0\0\0\0\0\0\0\0";
    }
}
