/*
 * Produces a sampled waveform as two parallel lists, sample times and sample values, from
 * frequency, displacement, transition time, XPR SAM, resonance frequency, Q factor and phase. The
 * second method also takes gain and offset. Polynomial order defaults to 0 and sampling frequency
 * to 10000.
 */
using System.Collections.Generic;

namespace XprDriver.Services
{
    public interface ISignalGeneratorService
    {
        (List<double> Axis0Times, List<double> Axis0Values) GenerateWaveform(int frequency, double displacement,
             double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, int polynomialOrder = 0, int samplingFrequency = 10000);

        (List<double> Axis0Times, List<double> Axis0Values) GenerateWaveformWithGainOffset(int frequency, double displacement,
             double transitionTime, double xprSam, double xprResonanceFrequency, double xprQFactor, double phase, double gain, double offset, int polynomialOrder = 0, int samplingFrequency = 10000);
    }
}
