using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// EEPROM of the lens on the Gardasoft-Driver (a product system).
    /// </summary>
    public class LensEepromReadWriteDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 3L;
    }
}
