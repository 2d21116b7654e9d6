/*
 * Searches the local network for devices over UDP. SearchDevices runs the blocking search on a
 * thread-pool thread. First a listener is bound to the source port on all addresses; then the
 * search message is sent from each local IPv4 address to SearchAddress. Every reply is handed,
 * with its sender, to the subclass's RecieveMessage, which adds what it recognises to the shared
 * list. Listening ends at the first receive error, normally the timeout, so the receive timeout
 * bounds how long a search waits after the last reply.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using EvmeVo.Dtos;

namespace EvmeVo.Services
{
    public abstract class AbstractEthernetDeviceSearcher
    {
        private readonly int _sourcePort;
        private readonly int _destinationPort;
        private readonly int _clientReceiveTimeout;
        private readonly byte[] _searchMessage;

        /// <summary>
        /// Where the search messages go: the broadcast address, so that every device on the local
        /// networks hears them. A setting, so that a run can point the search at one machine.
        /// </summary>
        public static IPAddress SearchAddress { get; set; } = IPAddress.Broadcast;

        protected AbstractEthernetDeviceSearcher(int sourcePort, int destinationPort, int clientReceiveTimeout, byte[] searchMessage)
        {
            _sourcePort = sourcePort;
            _destinationPort = destinationPort;
            _clientReceiveTimeout = clientReceiveTimeout;
            _searchMessage = searchMessage;
        }

        public async Task<List<EthernetDeviceDetailDto>> SearchDevices()
        {
            return await Task.Run(() => GetEthernetDeviceDetails());
        }

        private List<EthernetDeviceDetailDto> GetEthernetDeviceDetails()
        {
            // The timeout is in milliseconds; 0 makes Receive wait with no limit, so the loop
            // below would not end while no reply comes.
            var udpSocket = new UdpClient { Client = { ReceiveTimeout = _clientReceiveTimeout } };

            try
            {
                // ReuseAddress lets the per-address send sockets bind this same source port while
                // the listener holds it, so replies come back here. Binding before sending keeps
                // early replies from being lost.
                udpSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udpSocket.Client.Bind(new IPEndPoint(IPAddress.Any, _sourcePort));

                var dummyEndPoint = new IPEndPoint(0, 0);
                var foundEthernetDevices = new List<EthernetDeviceDetailDto>();
                SendUdpSearchPacket();

                // The loop ends only through the catch, so an exception thrown by RecieveMessage
                // also ends the search and returns what was found so far.
                while (true)
                {
                    byte[] receiveBuffer;

                    try
                    {
                        receiveBuffer = udpSocket.Receive(ref dummyEndPoint);
                        RecieveMessage(receiveBuffer, dummyEndPoint, foundEthernetDevices);
                    }
                    catch (Exception)
                    {
                        udpSocket.Dispose();
                        return foundEthernetDevices;
                    }
                }
            }
            catch (Exception)
            {
                // A failure before listening, such as in binding or sending, gives an empty list.
                udpSocket.Dispose();
                return new List<EthernetDeviceDetailDto>();
            }
        }

        protected abstract void RecieveMessage(byte[] receiveBuffer, IPEndPoint from, List<EthernetDeviceDetailDto> deviceList);


        private void SendUdpSearchPacket()
        {
            foreach (var ipAddress in GetLocalIpAddresses())
            {
                var localEp = new IPEndPoint(IPAddress.Parse(ipAddress), _sourcePort);
                var ep = new IPEndPoint(SearchAddress, _destinationPort);
                using var udpSocket = new UdpClient();
                udpSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                udpSocket.Client.Bind(localEp);
                udpSocket.Send(_searchMessage, _searchMessage.Length, ep);
            }
        }

        private IEnumerable<string> GetLocalIpAddresses()
        {
            var hostEntry = Dns.GetHostEntry(Dns.GetHostName());

            foreach (var ip in hostEntry.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    yield return ip.ToString();
                }
            }
        }
    }
}
