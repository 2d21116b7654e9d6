/*
 * Lists the waveform shapes an input-signal generator can be set to.
 */
namespace MrE2Module.Mvvm.Models.InputSignalStage
{
    public enum EInputSignalSignalGeneratorShape
    {
        Sinusoidal,
        Triangular,
        Rectangular,
        Sawtooth
    }
}
