using LorsaLix.Device;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Controller of the Gardasoft-Driver, a lens controller reached on a serial port or over
    /// Ethernet, and of the lens on it.
    /// </summary>
    public interface IGardasoftDriverDeviceController : ISpecificDeviceController
    {
        /// <summary>
        /// The controller's configuration, one "NAME=value" setting a line.
        /// </summary>
        string[] ReadConfiguration();

        /// <summary>
        /// Stores the configuration in the controller's memory, so it is kept at power-up.
        /// </summary>
        void SaveConfigurationToMemory();

        /// <summary>
        /// Clears the configuration back to the controller's defaults.
        /// </summary>
        void ClearConfiguration();

        /// <summary>
        /// Reads length bytes of the lens EEPROM from index on.
        /// </summary>
        byte[] GetEepromBytes(int index, int length);

        /// <summary>
        /// Writes the bytes into the lens EEPROM from index on.
        /// </summary>
        void SetEepromBytes(int index, byte[] bytes);

        /// <summary>
        /// The lens temperature in degrees Celsius.
        /// </summary>
        float ReadTemperature();

        /// <summary>
        /// Sets the lens's focal power in dioptres, without waiting for the controller's answer to
        /// be checked.
        /// </summary>
        void SetFocalPower(float focalPower);

        /// <summary>
        /// Sets the lens's focal power in dioptres and returns the focal power the controller
        /// answers it has set.
        /// </summary>
        float SetFocalPowerWithResponse(float focalPower);

        /// <summary>
        /// The lowest and highest focal power of the lens, in dioptres.
        /// </summary>
        (float Minimum, float Maximum) ReadMinimumMaximumFocalPower();
    }
}
