/*
 * Groups fixed numbers for XPR actuators: two sets of default settings, allowed ranges, EEPROM
 * byte positions and lengths, a read interval and a current limit. The two default sets share
 * displacement 0.45 and offset 0 and differ in transition time, SAM, Q factor and resonance
 * frequency.
 */
namespace GeneralXprActuatorsModule.Utils
{
    public static class XprConstants
    {
        public static class DefaultValues
        {
            public const float XprTransitionTimeDefault = 2;
            public const float XprDisplacementDefault = 0.45f;
            public const float XprSamDefault = 2.0f;
            public const float XprQFactorDefault = 100.0f;
            public const float XprResonanceFrequencyDefault = 100.0f;
            public const int XprDefaultOffset = 0;
        }
        
        /// <summary>
        /// Every minimum is 0 except transition time, which must be at least 0.5. The values in
        /// both default sets fall inside these ranges, for example single-channel resonance
        /// frequency 218 under the maximum of 262.14.
        /// </summary>
        public static class Limits
        {
            public const float XprTransitionTimeMaximum = 3.05f;
            public const float XprTransitionTimeMinimum = 0.5f;
            public const float XprDisplacementMaximum = 1.275f;
            public const float XprDisplacementMinimum = 0f;
            public const float XprSamMaximum = 65.535f;
            public const float XprSamMinimum = 0f;
            public const float XprQFactorMaximum = 655.35f;
            public const float XprQFactorMinimum = 0f;
            public const float XprResonanceFrequencyMaximum = 262.14f;
            public const float XprResonanceFrequencyMinimum = 0f;
        }

        public static class SingleChannelDefaultValues
        {
            public const float XprTransitionTimeDefault = 1;
            public const float XprDisplacementDefault = 0.45f;
            public const float XprSamDefault = 3.5f;
            public const float XprQFactorDefault = 35.0f;
            public const float XprResonanceFrequencyDefault = 218f;
            public const int XprDefaultOffset = 0;
        }

        /// <summary>
        /// The per-channel fields interleave in 6-byte blocks, each field 2 bytes: channel 0 has
        /// SAM at 4466, resonance frequency at 4468 and Q factor at 4470, and channel 1 has the
        /// same fields 6 bytes later at 4472, 4474 and 4476. Channel 1's Q factor ends at 4477,
        /// below MaxXprDriverEepromIndex of 4480. Nominal transition time and displacement are
        /// single bytes at 4461 and 4462.
        /// </summary>
        public static class Eeprom
        {
            public const int ResonanceFrequencyChannel0EepromIndex = 4468;
            public const int ResonanceFrequencyChannel1EepromIndex = 4474;
            public const int ResonanceFrequencyEepromLength = 2;
            public const int QFactorChannel0EepromIndex = 4470;
            public const int QFactorChannel1EepromIndex = 4476;
            public const int QFactorEepromLength = 2;
            public const int XprSamChannel0EepromIndex = 4466;
            public const int XprSamChannel1EepromIndex = 4472;
            public const int XprSamEepromLength = 2;
            public const int NominalT75TransitionEepromIndex = 4461;
            public const int NominalT75TransitionEepromLength = 1;
            public const int NominalDisplacementEepromIndex = 4462;
            public const int NominalDisplacementEepromLength = 1;
            public const int SerialNumberEepromIndex = 4452;
            public const int EepromRowLength = 8;
            public const int MaxXprDriverEepromIndex = 4480;
        }

        public const int TemperatureReadInterval = 2000;

        public const double MaxCurrent = 1.0;
    }

}
