namespace LorsaLix.Device
{
    /// <summary>
    /// One system (function block) of a device, e.g. its temperature sensor.
    /// </summary>
    public interface IDeviceSystem
    {
        long Id { get; }
    }
}
