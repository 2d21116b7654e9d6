/*
 * Groups the COM device, Ethernet device and setup chosen together. The constructor does not check
 * any of them for null.
 */
namespace EvmeVo.Dtos
{
    public class ElectronicSelectionResult
    {
        public ElectronicSelectionResult(DeviceDetailDto comPortDevice, EthernetDeviceDetailDto ethernetDevice, SetupDetailDto setup)
        {
            ComPortDevice = comPortDevice;
            EthernetDevice = ethernetDevice;
            Setup = setup;
        }

        public DeviceDetailDto ComPortDevice { get; set; }
        public EthernetDeviceDetailDto EthernetDevice { get; set; }
        public SetupDetailDto Setup { get; set; }
    }
}
