/*
 * Warning-severity device state with a fixed single-bit code of 0x0400, above the low byte that
 * the error codes use.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class MirrorWasOverheated : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Warning; } }
        public int Code { get { return 0x0400; } }
    }
}
