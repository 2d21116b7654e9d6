/*
 * Error-severity device state with a fixed single-bit code of 0x0004, unique among the Errors
 * codes.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class MirrorIsOverheated : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Error; } }
        public int Code { get { return 0x0004; } }
    }
}
