using LorsaLix.Device;

namespace XprDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// EEPROM Readout system device.
    /// </summary>
    public class EepromReadoutDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 3L;
    }
}
