/*
 * Pairs an IP address/port pair with its electronic item state. Neither value is checked for null.
 */
using LorsaLix.Device;

namespace EvmeVo.Dtos
{
    public class EthernetDeviceDetailDto : IConnectionInterfaceDeviceDetail
    {
        public IIpAddressPortPair IpPair { get; set; }
        
        public ElectronicItemState ElectronicItem { get; set; }

        public EthernetDeviceDetailDto(IIpAddressPortPair ipPair, ElectronicItemState electronicItem)
        {
            IpPair = ipPair;
            ElectronicItem = electronicItem;
        }
    }
}
