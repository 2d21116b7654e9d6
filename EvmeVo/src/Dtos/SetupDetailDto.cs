/*
 * Groups the Ethernet and COM device details of one setup under its electronic item. The lists are
 * stored by reference, so changes made by the caller show through.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using LorsaLix.Device;

namespace EvmeVo.Dtos
{
    public class SetupDetailDto : IConnectionInterfaceDeviceDetail
    {
        public SetupDetailDto([NotNull] List<EthernetDeviceDetailDto> ethernetDevices, List<DeviceDetailDto> comDevices, ElectronicItemState electronicItem)
        {
            EthernetDevices = ethernetDevices;
            ComDevices = comDevices;
            ElectronicItem = electronicItem;
        }

        public List<EthernetDeviceDetailDto> EthernetDevices { get; set; }
        public List<DeviceDetailDto> ComDevices { get; set; }
        public ElectronicItemState ElectronicItem { get; set; }

    }
}
