using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// Configuration of the Gardasoft-Driver (an electronic system).
    /// </summary>
    public class ConfigurationDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 1L;
    }
}
