/*
 * Two camera acquisition modes: one frame per start, or continuous frames.
 */
namespace GenICamModuleSdk.Device
{
    public enum EAcquisitionMode
    {
        SingleFrame,
        Continuous
    }
}
