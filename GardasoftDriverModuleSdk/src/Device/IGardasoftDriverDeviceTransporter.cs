using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Transporter of the Gardasoft-Driver: its commands, on a serial port or over Ethernet.
    /// </summary>
    public interface IGardasoftDriverDeviceTransporter : IDeviceTransporter
    {
        bool Connect(IIpAddressPortPair ipAddressPortPair);

        /// <summary>
        /// The type of the connected lens, e.g. "EL-16-40-TC"; empty when no lens is connected.
        /// </summary>
        string GetLensType();

        /// <summary>
        /// The controller's configuration, one "NAME=value" setting a line.
        /// </summary>
        string[] ReadConfiguration();

        void SaveConfigurationToMemory();

        void ClearConfiguration();

        byte[] GetEepromBytes(int index, int length);

        void SetEepromBytes(int index, byte[] bytes);

        /// <summary>
        /// The lens temperature in degrees Celsius.
        /// </summary>
        float ReadTemperature();

        void SetFocalPower(float focalPower);

        /// <summary>
        /// The focal power the controller answers it has set, in dioptres.
        /// </summary>
        float SetFocalPowerWithResponse(float focalPower);

        (float Minimum, float Maximum) ReadMinimumMaximumFocalPower();
    }
}
