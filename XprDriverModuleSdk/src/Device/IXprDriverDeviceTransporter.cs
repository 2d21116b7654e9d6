using System.Collections.Generic;
using LorsaLix.Device;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// Transporter object for XPR Driver device
    /// </summary>
    public interface IXprDriverDeviceTransporter : IDeviceTransporter
    {
        /// <summary>
        /// Changing the driver mode to Pro.
        /// </summary>
        /// <returns></returns>
        bool ChangeModeToPro();

        /// <summary>
        /// Changing the driver mode to Simple.
        /// </summary>
        /// <returns></returns>
        bool ChangeModeToSimple();

        /// <summary>
        /// Trying moving the driver to DFU(RESET) mode.
        /// </summary>
        /// <returns></returns>
        bool GoToDfuMode();

        /// <summary>
        /// Get the firmware branch.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareBranch();

        /// <summary>
        /// Get the firmware type (j, t, v)
        /// </summary>
        /// <returns></returns>
        char GetBoardFirmwareType();

        /// <summary>
        /// Get the firmware id.
        /// </summary>
        /// <returns></returns>
        int GetBoardFirmwareId();

        /// <summary>
        /// Get firmware major version.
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
        /// Get the EEPROM version.
        /// </summary>
        /// <returns></returns>
        int GetEepromVersion();

        /// <summary>
        /// Get the product serial number.
        /// </summary>
        /// <returns></returns>
        string GetProductSerialNumber();

        /// <summary>
        /// Get the device temperature.
        /// </summary>
        /// <returns></returns>
        int ReadTemperature();

        /// <summary>
        /// Gets the data from eeprom.
        /// </summary>
        /// <param name="currentIndex"></param>
        /// <param name="length"></param>
        /// <returns></returns>
        byte[] GetEepromBytes(int currentIndex, int length);

        /// <summary>
        /// Gets the nowmal displacement.
        /// </summary>
        /// <returns></returns>
        float ReadNominalDisplacement();

        /// <summary>
        /// Get a float number from eepromn address 0x116D + 0x1
        /// </summary>
        /// <returns></returns>
        float ReadNominalT75Transition();

        /// <summary>
        /// Get a float number from eepromn address 0x1172 + 0x2
        /// or 0x1178 + 0x2
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        /// <returns></returns>
        float ReadXprSam(EChannel channel);

        /// <summary>
        /// Get a float number from eepromn address 0x1174 + 0x2
        /// or 0x117A + 0x2
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        /// <returns></returns>
        float ReadResonanceFrequency(EChannel channel);

        /// <summary>
        /// Get a float number from eepromn address 0x1176 + 0x2
        /// or 0x117C + 0x2
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        /// <returns></returns>
        float ReadQFactor(EChannel channel);

        /// <summary>
        /// Change the SystemID to S1.
        /// <see cref="Registers.XprDriverRegisters"/>
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        void WriteInputSystemStageArbitraryVector(EChannel channel);

        /// <summary>
        /// Stop the arbitrary vector, write the values and change the arbitrary vector start and end index.
        /// </summary>
        /// <param name="channel">
        /// <see cref="EChannel"/>
        /// </param>
        /// <param name="values"></param>
        /// <param name="requiredStartIndex">
        /// The start index of the values.
        /// </param>
        void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex);

        /// <summary>
        /// Change the input signal arbitrary vector running function.
        /// </summary>
        /// <param name="channel0Running">
        /// Specify whether to start Channel0
        /// </param>
        /// <param name="channel1Running">
        /// Specify whether to start Channel1
        /// </param>
        void WriteInputSignalArbitraryVectorRunning(bool channel0Running, bool channel1Running);

        /// <summary>
        /// Change the input signal arbitrary vector sampling frequency.
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        /// <param name="frequency">
        /// Basic sampling frequency. If the value is 0, then the value is ignored and so the
        /// basic sampling frequency is used.
        /// </param>
        void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency);

        /// <summary>
        /// Change the unit type of the incoming data, changing value which is then copied to write direct driver mode.
        /// </summary>
        /// <param name="channel">
        /// EChannel.Channel0 or EChannel.Channel1
        /// </param>
        /// <param name="unitType"></param>
        void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType);

        /// <summary>
        /// Check whether the arbitrary vector is running.
        /// </summary>
        /// <param name="channel"></param>
        /// <returns></returns>
        bool ReadInputSignalArbitraryVectorRunning(EChannel channel);
    }
}
