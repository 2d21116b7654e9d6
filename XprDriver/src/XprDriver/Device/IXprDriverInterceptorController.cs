using XprDriverModuleSdk.Device;

namespace XprDriver.Device
{
    /// <summary>
    /// The controller as the module's container hands it out: an XPR-Driver controller behind the
    /// interception proxy.
    /// </summary>
    public interface IXprDriverInterceptorController : IXprDriverDeviceController
    {
    }
}
