namespace LorsaLix.Device
{
    /// <summary>
    /// An Ethernet device: its IP address, the port it answers on and, where the device has one,
    /// the id it is opened by.
    /// </summary>
    public interface IIpAddressPortPair
    {
        string IpAddress { get; }

        int Port { get; }

        string Id { get; }
    }
}
