using MrE2ModuleSdk.Device;

namespace MrE2Module.Device
{
    /// <summary>
    /// The controller as the module's container hands it out: an MR-E-2 controller behind the
    /// interception proxy.
    /// </summary>
    public interface IMrE2ForMr15Dash30InterceptorController : IMrE2ForMr15Dash30DeviceController
    {
    }
}
