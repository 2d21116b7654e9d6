using GeneralModuleCore.Dtos;
using GeneralModuleCore.Device;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// Device driver for XPR Driver device.
    /// </summary>
    public class XprDriverDeviceDriver : AbstractZendalinDeviceDriver, IXprDriverDeviceDriver
    {

    }
}
