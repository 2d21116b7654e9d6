/*
 * Holds a device port together with its typed controller; both are set once in the constructor and
 * are read-only afterwards.
 */
using LorsaLix.Device;

namespace GeneralModuleCore.Dtos
{
    public class DeviceDto<TController> where TController : IDeviceController
    {
        public IDevicePort DevicePort { get; }
        public TController Controller { get; }

        public DeviceDto(IDevicePort devicePort, TController controller)
        {
            DevicePort = devicePort;
            Controller = controller;
        }
    }
}
