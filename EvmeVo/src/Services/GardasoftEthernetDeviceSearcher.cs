/*
 * Discovers Gardasoft drivers over UDP by extending AbstractEthernetDeviceSearcher with a fixed
 * search payload and a reply parser. Each reply that starts with Gardasoft becomes one device,
 * named by its third comma-separated field. Each sender IP address is added at most once.
 */
using System.Net;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using EvmeVo.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class GardasoftEthernetDeviceSearcher: AbstractEthernetDeviceSearcher, IEthernetDeviceSearcher
    {
        /// <summary>
        /// Each discovered driver is recorded with this port, not with the port the reply came
        /// from.
        /// </summary>
        private int _gardasoftPort = 30313;

        public GardasoftEthernetDeviceSearcher():base(30310, 30311, 2000, new byte[] { (byte)'G', (byte)'a', (byte)'r', (byte)'d', (byte)'a', (byte)'s', (byte)'o', (byte)'f', (byte)'t', (byte)' ', (byte)'S', (byte)'e', (byte)'a', (byte)'r', (byte)'c', (byte)'h', (byte)0 })
        {
        }

        protected override void RecieveMessage(byte[] receiveBuffer, IPEndPoint from, List<EthernetDeviceDetailDto> deviceList)
        {
            var text = Encoding.UTF8.GetString(receiveBuffer);
            if (!text.StartsWith("Gardasoft")) return;
            var device = ParseDevice(text, from);
            // No duplicate is ever added, so SingleOrDefault finds at most one entry with the same
            // IP address.
            if (device == null || deviceList.SingleOrDefault(dev => dev.IpPair.IpAddress == device.IpPair.IpAddress) != null) return;
            deviceList.Add(device);
        }

        private EthernetDeviceDetailDto ParseDevice(string receivedString, IPEndPoint from)
        {
            var infoElements = receivedString.Split(',');
            if(from.Address.ToString().Equals("0.0.0.0") || infoElements.Length <= 2) return null;
             return new EthernetDeviceDetailDto(new IpAddressPortPair(from.Address.ToString(), _gardasoftPort),
                new ElectronicItemState(infoElements[2], new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), infoElements[2]), null, false));
        }
    }
}
