namespace XprDriverModuleSdk.Utils
{
    /// <summary>
    /// List of all XPR Driver constants used in module sdk
    /// </summary>
    public static class XprDriverSdkConstants
    {
        /// <summary>
        /// Boolean for code reasoning in development
        /// </summary>
        public static bool IsDevelopment = false;

        /// <summary>
        /// Resonance frequency channel 0 EEPROM index
        /// </summary>
        public const int ResonanceFrequencyChannel0EepromIndex = 4468;

        /// <summary>
        /// Resonance frequency channel 1 EEPROM index
        /// </summary>
        public const int ResonanceFrequencyChannel1EepromIndex = 4474;

        /// <summary>
        /// Q factor channel 0 EEPROM index
        /// </summary>
        public const int QFactorChannel0EepromIndex = 4470;

        /// <summary>
        /// Q factor channel 1 EEPROM index
        /// </summary>
        public const int QFactorChannel1EepromIndex = 4476;

        /// <summary>
        /// XPR SAM channel 0 EEPROM index
        /// </summary>
        public const int XprSamChannel0EepromIndex = 4466;

        /// <summary>
        /// XPR SAM channel 1 EEPROM index
        /// </summary>
        public const int XprSamChannel1EepromIndex = 4472;

        /// <summary>
        /// Nominal transition time (T75) EEPROM index
        /// </summary>
        public const int NominalT75TransitionEepromIndex = 4461;

        /// <summary>
        /// Nominal displacement EEPROM index
        /// </summary>
        public const int NominalDisplacementEepromIndex = 4462;
            
        /// <summary>
        /// Serial number EEPROM index
        /// </summary>
        public const int SerialNumberEepromIndex = 4452;

    }
}
