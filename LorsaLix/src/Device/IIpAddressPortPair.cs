namespace LorsaLix.Device
{
    /// <summary>
    /// An Ethernet device: its IP address and, where the device has one, the id it is opened by.
    /// </summary>
    public interface IIpAddressPortPair
    {
        string IpAddress { get; }

        string Id { get; }
    }
}
