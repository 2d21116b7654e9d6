/*
 * Error-severity device state with a fixed single-bit code of 0x0002, unique among the Errors
 * codes.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class ProxyIsOverheated : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Error; } }
        public int Code { get { return 0x0002; } }
    }
}
