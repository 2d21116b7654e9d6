/*
 * Declares a contract for generating drive waveforms from xpr device parameters (sam, resonance
 * frequency, Q factor) and a phase. Square waveforms come back as a GeneratedWaveformDto, and
 * circular waveforms come back as paired time and current lists. Each shape also has a variant
 * that takes a gain and an offset.
 */
using System.Collections.Generic;

namespace GeneralXprActuatorsModule.Services
{
    /// <summary>
    /// Only the method signatures are declared here, with no implementation.
    /// </summary>
    public interface ISignalGeneratorService
    {
        /// <summary>
        /// Sampling frequency defaults to 10000 samples per second; the polynomial order defaults
        /// to 0.
        /// </summary>
        GeneratedWaveformDto GenerateSquareWaveform(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency,
            double xprQFactor, double phase, int polynomialOrder = 0, float samplingFrequency = 10000f);

        /// <summary>
        /// Takes the same inputs as GenerateSquareWaveform plus a gain and an offset, and keeps the
        /// same defaults for polynomial order and sampling frequency.
        /// </summary>
        GeneratedWaveformDto GenerateSquareWaveformWithGainOffset(int frequency, double displacement, double transitionTime, double xprSam, double xprResonanceFrequency,
            double xprQFactor, double phase, double gain, double offset, int polynomialOrder = 0, float samplingFrequency = 10000f);

        (List<double> time, List<double> current) GenerateCircularWaveform(int frequency, double radius, double xprSam, double xprResonanceFrequency, double xprQFactor, 
            double phaseDeg, int antialiasingFactor = 1, float samplingFrequency = 10000f);

        (List<double> time, List<double> current) GenerateCircularWaveformWithGainOffset(int frequency, double radius, double xprSam, double xprResonanceFrequency, double xprQFactor,
            double phaseDeg, double gain, double offset, int antialiasingFactor = 1, float samplingFrequency = 10000f);
    }
}
