using LorsaLix.Device;

namespace XprDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// Temperature sensor system device.
    /// </summary>
    public class TemperatureSensorDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 1L;
    }
}
