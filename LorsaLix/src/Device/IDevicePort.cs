namespace LorsaLix.Device
{
    /// <summary>
    /// A local port a device is reached through, e.g. COM3 with the USB product id of its adapter.
    /// </summary>
    public interface IDevicePort
    {
        int Id { get; }

        string Name { get; }

        string Pid { get; }
    }
}
