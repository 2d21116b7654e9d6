using System.ComponentModel;

namespace GardasoftDriverModule.Services
{
    /// <summary>
    /// The operation modes of the Gardasoft-Driver, numbered as the configuration's MODE line
    /// gives them.
    /// </summary>
    public enum EGardasoftDriverMode
    {
        [Description("Continuous")]
        Continuous = 0,

        /// <summary>
        /// The trigger switches between the active and the idle focal power.
        /// </summary>
        [Description("Switched")]
        Switched = 1,

        [Description("Analog profile")]
        AnalogProfile = 2,

        [Description("Waveform")]
        Waveform = 3,

        [Description("Step sequence")]
        StepSequence = 4
    }
}
