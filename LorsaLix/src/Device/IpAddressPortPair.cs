/*
 * An Ethernet device's IP address and port, with an optional id.
 */
namespace LorsaLix.Device
{
    public class IpAddressPortPair : IIpAddressPortPair
    {
        public string IpAddress { get; }

        /// <summary>
        /// Only the class has it; IIpAddressPortPair does not expose the port.
        /// </summary>
        public int Port { get; }

        public string Id { get; }

        public IpAddressPortPair(string ipAddress, int port, string id = null)
        {
            IpAddress = ipAddress;
            Port = port;
            Id = id;
        }
    }
}
