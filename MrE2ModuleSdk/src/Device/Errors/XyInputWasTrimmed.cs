/*
 * Warning-severity device state with a fixed single-bit code of 0x2000, the highest bit among the
 * warning codes.
 */
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Errors
{
    public class XyInputWasTrimmed : IDeviceErrorState
    {
        public EDeviceErrorType ErrorType { get { return EDeviceErrorType.Warning; } }
        public int Code { get { return 0x2000; } }
    }
}
