/*
 * Error state for a device that does not respond, with a fixed code of -1 and no per-instance
 * data.
 */
using GeneralModuleCore.Device;
using LorsaLix.Dtos;

namespace GeneralModuleCore.Device.Errors
{
	public class DeviceNotResponding : IDeviceErrorState
	{
		public EDeviceErrorType ErrorType => EDeviceErrorType.DeviceNotResponding;

		public int Code => -1;

		public DeviceNotResponding()
		{

		}
	}
}
