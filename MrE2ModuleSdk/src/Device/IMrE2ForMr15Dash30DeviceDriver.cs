using GeneralModuleCore.Device.Zendalin;

namespace MrE2ModuleSdk.Device
{
    /// <summary>
    /// Driver of the MR-E-2 board, a Zendalin board on a serial port.
    /// </summary>
    public interface IMrE2ForMr15Dash30DeviceDriver : IZendalinDeviceDriver
    {
    }
}
