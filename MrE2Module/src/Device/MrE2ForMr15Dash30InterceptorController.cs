using LorsaLix.Device;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device;

namespace MrE2Module.Device
{
    /// <summary>
    /// The MR-E-2 controller itself, under the interface that Unity wraps in an interface proxy, which
    /// makes it the interception point. It adds no member and keeps no state of its own.
    /// </summary>
    public class MrE2ForMr15Dash30InterceptorController : MrE2ForMr15Dash30DeviceController,
        IMrE2ForMr15Dash30InterceptorController
    {
        /// <summary>
        /// The parameter names are bound by name through ParameterOverride in the resolver.
        /// Renaming either one breaks resolution.
        /// </summary>
        public MrE2ForMr15Dash30InterceptorController(ElectronicProperties electronicsType, IDevicePort port)
            : base(electronicsType, port)
        {
        }
    }
}
