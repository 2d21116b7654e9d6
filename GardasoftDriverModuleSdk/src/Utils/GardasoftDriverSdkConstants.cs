namespace GardasoftDriverModuleSdk.Utils
{
    /// <summary>
    /// Constants of the Gardasoft-Driver SDK.
    /// </summary>
    public static class GardasoftDriverSdkConstants
    {
        /// <summary>
        /// Set by the module from the program's development flag: the controllers then use the
        /// dummy transporter.
        /// </summary>
        public static bool IsDevelopment = false;

        /// <summary>
        /// The lens serial number: eight characters from this byte of the lens EEPROM on, as the
        /// lens layouts store it after their version and CRC bytes.
        /// </summary>
        public const int LensSerialNumberEepromIndex = 6;

        public const int LensSerialNumberLength = 8;

        /// <summary>
        /// The lenses the portfolio knows on a Gardasoft-Driver; each is the product type
        /// "&lt;lens&gt; (Gardasoft)". Any other lens is an "Unknown lens (Gardasoft)".
        /// </summary>
        public static readonly string[] KnownLensTypes =
        {
            "EL-10-30", "EL-10-30-C", "EL-10-30-TC", "EL-16-40-TC", "EL-16-40-OF"
        };

        public const string UnknownLensType = "Unknown lens";
    }
}
