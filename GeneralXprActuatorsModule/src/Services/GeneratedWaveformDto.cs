namespace GeneralXprActuatorsModule.Services
{
    using System.Collections.Generic;

    /// <summary>
    ///     Data class containing the generated waveform.
    /// </summary>
    public class GeneratedWaveformDto
    {
        /// <summary>
        ///     The real waveform containing the waveform and the up and down transitions.
        /// </summary>
        public (List<double> time, List<double> current) Waveform { get; set; }

        /// <summary>
        ///     The up transition (value goes from 0 to peak) of the waveform.
        /// </summary>
        public List<double> UpTransition { get; set; }

        /// <summary>
        ///     The down transition (value goes from peak to 0) of the waveform.
        /// </summary>
        public List<double> DownTransition { get; set; }

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="waveform">The real waveform containing the waveform and the up and down transitions</param>
        /// <param name="upTransition">The up transition (value goes from 0 to peak) of the waveform</param>
        /// <param name="downTransition">The down transition (value goes from peak to 0) of the waveform</param>
        public GeneratedWaveformDto((List<double> time, List<double> current) waveform, List<double> upTransition, List<double> downTransition)
        {
            // Lists are stored by reference, and the transitions share no storage with Waveform.
            this.Waveform = waveform;
            this.UpTransition = upTransition;
            this.DownTransition = downTransition;
        }
    }
}
