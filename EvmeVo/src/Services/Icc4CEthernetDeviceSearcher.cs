/*
 * Discovers ICC-4c/PWM devices over UDP through AbstractEthernetDeviceSearcher. Each reply is
 * split into lines, and its third line gives both the name and the serial number. Each sender IP
 * address is added at most once.
 */
using System.Net;
using System.Text;
using System.Collections.Generic;
using EvmeVo.Dtos;
using System.Linq;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Services
{
    public class Icc4CEthernetDeviceSearcher : AbstractEthernetDeviceSearcher, IEthernetDeviceSearcher
    {
        /// <summary>
        /// Sends this search request and expects replies starting with "Velrolio".
        /// </summary>
        public Icc4CEthernetDeviceSearcher() : base(30320, 30321, 2000, Encoding.ASCII.GetBytes("VelrolioSearch"))
        {
        }

        protected override void RecieveMessage(byte[] receiveBuffer, IPEndPoint from, List<EthernetDeviceDetailDto> deviceList)
        {
            var text = Encoding.UTF8.GetString(receiveBuffer);
            if (!text.StartsWith("Velrolio")) return;
            var device = ParseDevice(text, from);
            // No duplicate is ever added, so SingleOrDefault finds at most one entry with the same
            // IP address.
            if (device == null || deviceList.SingleOrDefault(dev => dev.IpPair.IpAddress == device.IpPair.IpAddress) != null) return;
            deviceList.Add(device);
        }

        private EthernetDeviceDetailDto ParseDevice(string receivedString, IPEndPoint from)
        {
            var infoElements = receivedString.Split('\n');
            if (from.Address.ToString().Equals("0.0.0.0") || infoElements.Length <= 2) return null;
            // The sender's address is kept, but the port is fixed at 30322 whatever port the reply
            // came from.
            return new EthernetDeviceDetailDto(new IpAddressPortPair(from.Address.ToString(), 30322),
                new ElectronicItemState(infoElements[2], new ElectronicProperties(new ElectronicType("ICC-4c/PWM"), infoElements[2]), null, false));
        }
    }
}
