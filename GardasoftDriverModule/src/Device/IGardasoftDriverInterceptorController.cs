using GardasoftDriverModuleSdk.Device;

namespace GardasoftDriverModule.Device
{
    /// <summary>
    /// The controller as the module's container hands it out: a Gardasoft-Driver controller behind
    /// the interception proxy.
    /// </summary>
    public interface IGardasoftDriverInterceptorController : IGardasoftDriverDeviceController
    {
    }
}
