using GeneralModuleCore.Device.Zendalin;

namespace GeneralModuleCore.Device
{
    /// <summary>
    /// Base of the board drivers of the device SDKs; each board adds its own marker interface.
    /// </summary>
    public abstract class AbstractZendalinDeviceDriver : AbstractZendalinComPortDeviceDriver
    {
    }
}
