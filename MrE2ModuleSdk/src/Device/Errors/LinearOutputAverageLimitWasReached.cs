/*
 * Warning-severity device state with a fixed single-bit code of 0x1000, which lies above the low
 * byte that the error codes use.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class LinearOutputAverageLimitWasReached : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Warning; } }
        public int Code { get { return 0x1000; } }
    }
}
