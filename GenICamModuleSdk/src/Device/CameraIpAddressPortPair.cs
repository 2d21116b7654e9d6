using LorsaLix.Device;

namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// A camera on the network: its address, the id it is opened by, and the GenTL producer that
    /// lists it.
    /// </summary>
    public class CameraIpAddressPortPair : IpAddressPortPair
    {
        public CameraIpAddressPortPair(string ipAddress, int port, string id, string genTlProducer) : base(ipAddress, port, id)
        {
            GenTlProducer = genTlProducer;
        }

        public string GenTlProducer { get; }
    }
}
