/*
 * Holds default and limit values for the XPR waveform parameters, a timing constant, and a
 * SubArray extension method.
 */
namespace XprDriver.Utils
{
    public static class XprConstants
    {
        public static class DefaultValues
        {
            public const float XprTransitionTimeDefault = 2f;
            public const float XprDisplacementDefault = .45f;
            public const float XprSamDefault = 2f;
            public const float XprQFactorDefault = 100f;
            public const float XprResonanceFrequencyDefault = 100f;
            public const int XprDefaultOffset = 0;
            public const float XprGainFactor = .93f;
        }

        public static class Limits
        {
            public const float XprTransitionTimeMaximum = 3.05f;
            public const float XprTransitionTimeMinimum = .5f;
            public const float XprDisplacementMaximum = 1.275f;
            public const float XprDisplacementMinimum = 0f;
            public const float XprSamMaximum = 65.535f;
            public const float XprSamMinimum = 0f;
            public const float XprQFactorMaximum = 655.35f;
            public const float XprQFactorMinimum = 0f;
            public const float XprResonanceFrequencyMaximum = 262.14f;
            public const float XprResonanceFrequencyMinimum = 0f;
        }

        public const int TemperatureReadInterval = 2000;
        /// <summary>
        /// Returns a new array of length elements starting at index. A length of 0 gives an empty
        /// array, and a range past the end makes Array.Copy throw. GenerateBothAxis joins two such
        /// slices to rotate a period.
        /// </summary>
        public static T[] SubArray<T>(this T[] data, int index, int length)
        {
            T[] d = new T[length];
            System.Array.Copy(data, index, d, 0, length);
            return d;
        }
    }
}
