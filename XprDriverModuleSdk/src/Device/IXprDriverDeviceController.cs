using System.Collections.Generic;
using LorsaLix.Device;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{

    /// <summary>
    /// Controller object for the Xpr Driver device.
    /// </summary>
    public interface IXprDriverDeviceController : ISpecificZendalinDeviceController
    {
        /// <summary>
        /// Get the Id of the firmware installed in the device.
        /// </summary>
        /// <returns>
        /// Id of the firmware installed in the device.
        /// </returns>
        int GetBoardFirmwareId();
        /// <summary>
        /// Get the branch of the firmware installed in the device.
        /// </summary>
        /// <returns>
        /// Branch of the firmware installed in the device.
        /// </returns>
        int GetBoardFirmwareBranch();
        /// <summary>
        /// Get the type of firmware installed in the device.
        /// </summary>
        /// <returns>
        /// Type of firmware installed in the device.
        /// </returns>
        char GetBoardFirmwareType();
        /// <summary>
        /// Get the firmware major version.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareMajorVersion();
        /// <summary>
        /// Get the firmware minor version.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareMinorVersion();
        /// <summary>
        /// Get the firmware revision version.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareRevisionVersion();
        /// <summary>
        /// Get the firmware build version.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareBuildVersion();

        /// <summary>
        /// Get the EEPROM version of the device.
        /// </summary>
        /// <returns></returns>
        int GetEepromVersion();

        /// <summary>
        /// Reads the device temperature.
        /// </summary>
        /// <returns></returns>
        int ReadTemperature();

        /// <summary>
        /// Get an array of bytes from EEPROM memory. This functions is just for debugging purposes.
        /// </summary>
        /// <param name="currentIndex">Index of the EEPROM memory.</param>
        /// <param name="length">The EEPROM memory length.</param>
        /// <returns></returns>
        byte[] GetEepromBytes(int currentIndex, int length);

        /// <summary>
        /// Reads the nominal displacement from the EEPROM memory.
        /// </summary>
        /// <returns></returns>
        float ReadNominalDisplacement();

        /// <summary>
        /// Reads the nominal T75 transition time from the EEPROM memory.
        /// </summary>
        /// <returns></returns>
        float ReadNominalT75Transition();

        /// <summary>
        /// Read the XprSam value for specific channel (0, 1) from the EEPROM memory.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <returns></returns>
        float ReadXprSam(EChannel channel);

        /// <summary>
        /// Read the Resonance Frequency value for specific channel (0, 1) from the EEPROM memory.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param> 
        /// <returns></returns>
        float ReadResonanceFrequency(EChannel channel);

        /// <summary>
        /// Read the QFactor value for specific channel (0, 1) from the EEPROM memory.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <returns></returns>
        float ReadQFactor(EChannel channel);

        /// <summary>
        /// Change the SystemID to S1 arbitrary vector.
        /// This function must be executed first before operating the other arbitrary vector functions.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        void WriteInputSystemStageArbitraryVector(EChannel channel);

        /// <summary>
        /// Set the arbitrary vector values.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <param name="values">
        /// The values to set and ordered with the desired order. 
        /// </param>
        /// <param name="requiredStartIndex">The start index of the values.</param>
        void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex = 0);

        /// <summary>
        /// Run the arbitrary vector signal.
        /// </summary>
        /// <param name="channel0Runing">Specify whether to start Channel0</param>
        /// <param name="channel1Runing">Specify whether to start Channel1</param>
        void WriteInputSignalArbitraryVectorRunning(bool channel0Runing, bool channel1Runing);

        /// <summary>
        /// Set the arbitrary vector channel sampling frequency.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <param name="frequency">
        /// The sampling frequency. If the value is 0, the other variables: individual sampling frequency and sampling mode are ignored so the basic sampling frequency is used.
        /// </param>
        void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency);

        /// <summary>
        /// Set the unit type of the incoming values.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <param name="unitType">EUnitType unit type.</param>
        void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType);

        /// <summary>
        /// Check if the arbitrary vector is running.
        /// </summary>
        /// <param name="channel">EChannel.Channel0 or EChannel.Channel1</param>
        /// <returns></returns>
        bool ReadInputSignalArbitraryVectorRunning(EChannel channel);
    }
}
