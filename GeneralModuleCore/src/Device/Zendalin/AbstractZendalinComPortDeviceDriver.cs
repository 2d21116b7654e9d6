using SharedModuleSdk.Device;

namespace GeneralModuleCore.Device.Zendalin
{
    /// <summary>
    /// A Zendalin board on a serial port: the serial transport, HDLC stuffing and locking of
    /// SharedModuleSdk's driver.
    /// </summary>
    public abstract class AbstractZendalinComPortDeviceDriver : AbstractDeviceDriver, IZendalinDeviceDriver
    {
    }
}
