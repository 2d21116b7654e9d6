/*
 * Names the two channels with explicit values 0 and 1.
 */
namespace GeneralXprActuatorsModule.Mvvm.ViewExecutors
{
    public enum ETwoChannel
    {
        Channel0 = 0,
        Channel1 = 1,
    }
}
