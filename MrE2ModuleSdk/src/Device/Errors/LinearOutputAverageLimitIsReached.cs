/*
 * Error-severity device state with a fixed single-bit code of 0x0040, which falls inside the low
 * byte shared by the error codes.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{

    public class LinearOutputAverageLimitIsReached : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Error; } }
        public int Code { get { return 0x0040; } }
    }
}
