using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// Temperature sensor of the lens on the Gardasoft-Driver (a product system).
    /// </summary>
    public class LensTemperatureSensorDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 4L;
    }
}
