/*
 * Holds one set of signal generator settings as a mutable data object, with no range or unit
 * checks applied to any value.
 */
namespace MrE2ModuleSdk.Dto
{
    /// <summary>
    /// Signal generator parameters
    /// </summary>
    public class SignalGeneratorValuesDto
    {
        /// <summary>
        /// Constructor 
        /// </summary>
        public SignalGeneratorValuesDto(float amplitude,float frequency, float offset, 
            float phaseDelay, int shape, bool waveformRun)
        {
            // Each argument is copied into its matching property, and the setters stay public, so
            // callers can still change single values after construction.
            Amplitude = amplitude;
            Frequency = frequency;
            Offset = offset;
            PhaseDelay = phaseDelay;
            Shape = shape;
            WaveformRun = waveformRun;
        }

        public float Amplitude { get; set; }
        public float Frequency { get; set; }
        public float Offset { get; set; }
        public float PhaseDelay { get; set; }
        public int Shape { get; set; }
        public bool WaveformRun { get; set; }
    }
}
