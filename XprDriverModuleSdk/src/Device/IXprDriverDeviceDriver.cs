using GeneralModuleCore.Device.Zendalin;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// Driver of the XPR-Driver board, a Zendalin board on a serial port.
    /// </summary>
    public interface IXprDriverDeviceDriver : IZendalinDeviceDriver
    {
    }
}
