namespace LorsaLix.Device
{
    /// <summary>
    /// A local port a device is reached through, e.g. COM3 with the USB vendor and product id of
    /// its adapter.
    /// </summary>
    public interface IDevicePort
    {
        int Id { get; }

        string Name { get; }

        string Vid { get; }

        string Pid { get; }
    }
}
