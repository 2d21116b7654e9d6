/*
 * Pairs an optional COM port with the state of its electronic item. The annotations are hints only
 * and are not checked at runtime.
 */
using JetBrains.Annotations;
using LorsaLix.Device;

namespace EvmeVo.Dtos
{
    public class DeviceDetailDto : IConnectionInterfaceDeviceDetail
    {
        [CanBeNull] public IDevicePort Port { get; set; }

        [NotNull] public ElectronicItemState ElectronicItem { get; set; }

        public DeviceDetailDto([CanBeNull] IDevicePort port, [NotNull] ElectronicItemState electronicItem)
        {
            Port = port;
            ElectronicItem = electronicItem;
        }
    }
}
