/*
 * Error-severity device state with a fixed single-bit code of 0x0080, the highest bit of the low
 * byte.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class XyInputIsTrimmed : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Error; } }
        public int Code { get { return 0x0080; } }
    }
}
