namespace GardasoftDriverModule.Services
{
    /// <summary>
    /// The configuration of a Gardasoft-Driver in sections. A section the controller did not
    /// report is null, except the analog profile and the step sequence, which are always there and
    /// hold null text when none is set up.
    /// </summary>
    public class GardasoftConfiguration
    {
        public BasicConfiguration BasicConfiguration { get; set; }

        public AnalogProfileConfiguration AnalogProfileConfiguration { get; set; }

        public WaveformConfiguration WaveformConfiguration { get; set; }

        public string EepromConfiguration { get; set; }

        public OtherConfiguration OtherConfiguration { get; set; }

        public string ResonanceFrequency { get; set; }

        public StepConfiguration StepConfiguration { get; set; }
    }

    public class BasicConfiguration
    {
        public int Channel { get; set; }

        public EGardasoftDriverMode DriverMode { get; set; }

        /// <summary>
        /// In diopters, while the trigger is active.
        /// </summary>
        public float ActiveFocalPower { get; set; }

        /// <summary>
        /// In diopters, while the trigger is idle.
        /// </summary>
        public float IdleFocalPower { get; set; }

        public string Ip { get; set; }

        /// <summary>
        /// True for the active trigger sense, false for the idle one.
        /// </summary>
        public bool TriggerSenseFlag { get; set; }
    }

    public class AnalogProfileConfiguration
    {
        public string Configuration { get; set; }
    }

    public class WaveformConfiguration
    {
        public string WaveformConfigurationText { get; set; }
    }

    public class OtherConfiguration
    {
        public string CableLength { get; set; }

        public string OptionFlag { get; set; }
    }

    public class StepConfiguration
    {
        public string Configuration { get; set; }
    }
}
