/*
 * Names two waveform kinds, square as 0 and circular as 1.
 */
namespace GeneralXprActuatorsModule.Mvvm.ViewExecutors
{
    public enum EWaveformType
    {
        Square = 0,
        Circular = 1
    }
}
