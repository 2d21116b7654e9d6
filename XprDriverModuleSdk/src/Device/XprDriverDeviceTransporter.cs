using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GeneralModuleCore.Device;
using GeneralModuleCore.Dtos;
using LorsaLix.Dtos;
using XprDriverModuleSdk.Device.Registers;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// Transporter object for XPR Driver device.
    /// </summary>
    public class XprDriverDeviceTransporter : AbstractZendalinSpecificDeviceTransporter<XprDriverDeviceDriver, IXprDriverDeviceDriver>, IXprDriverDeviceTransporter
    {
        public override IEnumerable<IDeviceErrorState> SpecificDeviceErrorList => new IDeviceErrorState[0];

        /// <inheritdoc />
        public string GetProductSerialNumber()
        {
            // The serial number is eight bytes at EEPROM offset 0x1164, decoded as UTF-8 with any
            // padding bytes kept in the string.
            var serialNumber = GetDeviceEepromBytes(XprDriverSdkConstants.SerialNumberEepromIndex, 0x8);
            return serialNumber != null ? Encoding.UTF8.GetString(serialNumber) : null;
        }

        /// <inheritdoc />
        public int GetBoardFirmwareMajorVersion()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.FwVersionMajor);
        }

        /// <inheritdoc />
        public int GetBoardFirmwareMinorVersion()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.FwVersionMinor);
        }

        /// <inheritdoc />
        public int GetBoardFirmwareRevisionVersion()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.FwVersionRevision);
        }

        /// <inheritdoc />
        public int GetBoardFirmwareBuildVersion()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.FwBuild);
        }

        /// <inheritdoc />
        public int ReadTemperature()
        {
            return GetSingleRegisterValueInt(XprDriverRegisters.DeviceTemperature);
        }

        /// <inheritdoc />
        public byte[] GetEepromBytes(int currentIndex, int length)
        {
            return GetDeviceEepromBytes(currentIndex, length);
        }

        /// <inheritdoc />
        public float ReadNominalDisplacement()
        {
            // A single byte is read, so the displacement ranges from 0 to 255 steps of 0.005, for
            // example a raw 100 gives 0.5.
            var nomDisplValRaw = GetDeviceEepromBytes(XprDriverSdkConstants.NominalDisplacementEepromIndex, 0x1);
            if (nomDisplValRaw == null)
            {
                // NaN marks a failed read so callers can tell it apart from a real zero.
                return float.NaN;
            }
            var nomDisplValUint = ConvertToUShort(nomDisplValRaw);
            return 0.005F * nomDisplValUint;
        }


        /// <inheritdoc />
        public float ReadNominalT75Transition()
        {
            var nomT75TransValRaw = GetDeviceEepromBytes(XprDriverSdkConstants.NominalT75TransitionEepromIndex, 0x1);
            if (nomT75TransValRaw == null)
            {
                return float.NaN;
            }
            var nomT75TransUint = ConvertToUShort(nomT75TransValRaw);
            // A raw byte of 25 gives (500 + 250) / 1000 = 0.75; the raw byte is a count of 10-unit
            // steps above 500, scaled down by 1000.
            return (500F + 10F * nomT75TransUint) / 1000;
        }

        /// <inheritdoc />
        public float ReadXprSam(EChannel channel)
        {
            // Channel 1 data sits six bytes after channel 0 in the EEPROM, with SAM, resonance
            // frequency and Q factor as consecutive two-byte values.
            var xprSamValRaw = GetDeviceEepromBytes(channel == EChannel.Channel0 ? XprDriverSdkConstants.XprSamChannel0EepromIndex : XprDriverSdkConstants.XprSamChannel1EepromIndex, 0x2);
            if (xprSamValRaw == null)
            {
                return float.NaN;
            }
            var xprSamValUint = ConvertToUShort(xprSamValRaw);
            // A raw 1500 gives 1.5.
            return 0.001F * xprSamValUint;
        }

        /// <inheritdoc />
        public float ReadResonanceFrequency(EChannel channel)
        {
            var resFreqValRaw = GetDeviceEepromBytes(channel == EChannel.Channel0 ? XprDriverSdkConstants.ResonanceFrequencyChannel0EepromIndex : XprDriverSdkConstants.ResonanceFrequencyChannel1EepromIndex, 0x2);
            if (resFreqValRaw == null)
            {
                return float.NaN;
            }
            var resFreqValUint = ConvertToUShort(resFreqValRaw);
            // A raw 10000 gives 40.
            return 0.004F * resFreqValUint;
        }

        /// <inheritdoc />
        public float ReadQFactor(EChannel channel)
        {
            var qFactorValRaw = GetDeviceEepromBytes(channel == EChannel.Channel0 ? XprDriverSdkConstants.QFactorChannel0EepromIndex : XprDriverSdkConstants.QFactorChannel1EepromIndex, 0x2);
            if (qFactorValRaw == null)
            {
                return float.NaN;
            }
            var qFactorValUint = ConvertToUShort(qFactorValRaw);
            // A raw 150 gives 1.5.
            return 0.01F * qFactorValUint;
        }

        /// <inheritdoc />
        public void WriteInputSystemStageArbitraryVector(EChannel channel)
        {
            SetRegisterValueXprDriver(channel == EChannel.Channel0
                        ? new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.InputSignalStageSystemChannel0
                            , (int)XprDriverRegisters.SystemIdS1ArbitraryVectorChannel0)
                        : new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.InputSignalStageSystemChannel1
                            , (int)XprDriverRegisters.SystemIdS1ArbitraryVectorChannel1));
        }

        /// <inheritdoc />
        public void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex)
        {
            // Both channels are stopped before uploading, so a running waveform never reads a
            // half-written buffer; the caller must restart them afterwards.
            WriteInputSignalArbitraryVectorRunning(false, false);
            var totalNumberOfPoints = values.Count;
            // Points go out in batches of ten; an empty list sends nothing but still writes the
            // start and end indices.
            for (int numberOfSentPoints = 0; numberOfSentPoints < totalNumberOfPoints; numberOfSentPoints += 10)
            {
                var currentNumberOfPoints = GetCurrentNumberOfPoints(totalNumberOfPoints, numberOfSentPoints);
                SetPointsInSingleMessage((int)channel, values, requiredStartIndex, currentNumberOfPoints, numberOfSentPoints, totalNumberOfPoints);
            }
            // The indices are written only after all points are sent, so the new window never
            // points at data that is not uploaded yet.
            SetArbitraryVectorStartIndex(channel, requiredStartIndex, totalNumberOfPoints);
            SetArbitraryVectorEndIndex(channel, requiredStartIndex, totalNumberOfPoints);
        }

        /// <summary>
        /// Change the arbitrary vector start index.
        /// </summary>
        /// <param name="channel">
        /// The channel to send the start index.
        /// </param>
        /// <param name="startIndex">
        /// The start index for data.
        /// </param>
        /// <param name="numberOfPoints">
        /// The total number of points.
        /// </param>
        private void SetArbitraryVectorStartIndex(EChannel channel, int startIndex, int numberOfPoints)
        {
            // Channel 1 data is stored after a block of channel 0's size, so its start index is
            // offset by the point count: start 0 with 50 points gives 50 for channel 1.
            SetRegisterValueXprDriver(channel == EChannel.Channel0
                        ? new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.Ism005VpuStartIndexChannel0, startIndex)
                        : new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.Ism005VpuStartIndexChannel1, startIndex + numberOfPoints));
        }

        /// <summary>
        /// Change the arbitrary vector end index.
        /// </summary>
        /// <param name="channel">
        /// The channel to send the end index.
        /// </param>
        /// <param name="startIndex">
        /// The start index for data.
        /// </param>
        /// <param name="numberOfPoints">
        /// The total number of points.
        /// </param>
        private void SetArbitraryVectorEndIndex(EChannel channel, int startIndex, int numberOfPoints)
        {
            // The end index is one past the last point: 50 points from start 0 end at 50 on
            // channel 0 and at 100 on channel 1.
            SetRegisterValueXprDriver(channel == EChannel.Channel0
                        ? new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.Ism005VpuEndIndexChannel0, (startIndex + numberOfPoints))
                        : new KeyValuePair<XprDriverRegisters, ValueType>(XprDriverRegisters.Ism005VpuEndIndexChannel1, (startIndex + 2 * numberOfPoints)));
        }

        /// <summary>
        /// Gets the starting index of the data block of the channel.
        /// </summary>
        /// <param name="numberOfPoints"></param>
        /// <param name="channel"></param>
        /// <returns></returns>
        protected override int GetStartIndex(int numberOfPoints, int channel)
        {
            if (channel == 0)
            {
                return 0;
            }

            // Channel 1's byte offset is four bytes per float point after channel 0's block, so 50
            // points start at byte 200.
            return numberOfPoints * 4;
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorRunning(bool channel0Running, bool channel1Running)
        {
            // Both run flags are written in one message, so starting or stopping one channel
            // always sets the other too.
            SetMultipleRegistersValues(new[]
            {
                new KeyValuePair<int, ValueType>((int)XprDriverRegisters.Ism005VpuRunChannel0, channel0Running ? 1 : 0),
                new KeyValuePair<int, ValueType>((int)XprDriverRegisters.Ism005VpuRunChannel1, channel1Running ? 1 : 0),
            });
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency)
        {
            SetRegisterValueXprDriver(new KeyValuePair<XprDriverRegisters, ValueType>(channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuFrequencyChannel0 : XprDriverRegisters.Ism005VpuFrequencyChannel1, frequency));
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType)
        {
            SetRegisterValueXprDriver(new KeyValuePair<XprDriverRegisters, ValueType>(channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuUnitChannel0 : XprDriverRegisters.Ism005VpuUnitChannel1, (int)unitType));
        }


        /// <inheritdoc />
        public bool ReadInputSignalArbitraryVectorRunning(EChannel channel)
        {
            return GetSingleRegisterValueInt(channel == EChannel.Channel0 ? XprDriverRegisters.Ism005VpuRunChannel0 : XprDriverRegisters.Ism005VpuRunChannel1) == 1;
        }


        /// <summary>
        /// Convert an array of bytes to an <see cref="ushort"/> number.
        /// </summary>
        /// <param name="value">value to convert.</param>
        /// <returns><see cref="ushort"/> number.</returns>
        private static ushort ConvertToUShort(byte[] value)
        {
            // A one-byte value is widened by a zero high byte; BitConverter then reads it in the
            // platform's byte order, little-endian on .NET Framework.
            return value.Length == 1 ? BitConverter.ToUInt16(new[] { value[0], (byte)0x0 }, 0) : BitConverter.ToUInt16(value, 0);
        }

        /// <summary>
        /// Convert an array of bytes to a <see cref="short"/> number.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static short ConvertToShort(byte[] value)
        {
            return value.Length == 1 ? BitConverter.ToInt16(new[] { value[0], (byte)0x0 }, 0) : BitConverter.ToInt16(value, 0);
        }


        /// <inheritdoc />
        public int GetBoardFirmwareBranch()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.FwBranch);
        }

        /// <inheritdoc />
        public char GetBoardFirmwareType()
        {
            return (char)GetSystemRegisterValue((int)ESystemValueRegisters.FwType);
        }

        /// <inheritdoc />
        public int GetEepromVersion()
        {
            return GetSystemRegisterValue((int)ESystemValueRegisters.DeviceEepromStructure);
        }

        /// <summary>
        /// Gets the register value for registers with INT type.
        /// </summary>
        /// <param name="registerId">The id of the requested register.</param>
        /// <returns>The requested value.</returns>
        private int GetSingleRegisterValueInt(XprDriverRegisters registerId)
        {
            var keyValuePair = GetSingleXprRegisterValueBytes(registerId);
            // A missing response gives -1, which callers cannot tell apart from a register that
            // holds -1.
            return keyValuePair.Value != null ? Convert.ToInt32(keyValuePair.Value) : -1;
        }

        /// <summary>
        /// Gets the requested register value in bytes for only single register.
        /// </summary>
        /// <param name="registerId">Id of the register.</param>
        /// <returns><see cref="KeyValuePair{TKey,TValue}"/> object.</returns>
        private KeyValuePair<XprDriverRegisters, ValueType> GetSingleXprRegisterValueBytes(XprDriverRegisters registerId)
        {
            var registerIds = GetRegisterIdsBytesArray(new[] { (int)registerId });
            var requestedMessage = ConstructMessage(ECommandId.GetValue, registerIds, null, 1);
            var response = Driver.SendMessageWithResponseLocked(requestedMessage, CalculateResponseLength(1));
            // Without a response an empty pair with a null value is returned, which the caller
            // above turns into -1.
            return response != null ? GetRegisterValuePairs(response, registerId)[0] : new KeyValuePair<XprDriverRegisters, ValueType>();
        }

        /// <summary>
        /// Sorts the bytes array to register id and value for all registers in the Xpr Driver device.
        /// </summary>
        /// <param name="response">The response bytes array.</param>
        /// <param name="registerIds">The XPR driver registers id.</param>
        /// <returns>List of key value pairs with the XPR driver register as key and its value as value.</returns>
        private List<KeyValuePair<XprDriverRegisters, ValueType>> GetRegisterValuePairs(byte[] response, params XprDriverRegisters[] registerIds)
        {
            var keyValuePair = new List<KeyValuePair<XprDriverRegisters, ValueType>>();
            // Register values begin four bytes into the response, or six when several registers
            // were requested.
            var i = 4;
            if (IsMultipleRegisters(registerIds.Length))
            {
                i += 2;
            }

            var registerCount = 0;
            foreach (var registerId in registerIds)
            {
                var registerValue = GetValueBytesFromResponse(response, i, registerCount);
                keyValuePair.Add(new KeyValuePair<XprDriverRegisters, ValueType>(registerId, BytesToValue(registerValue, registerId)));
                registerCount++;
            }
            return keyValuePair;
        }

        /// <summary>
        /// Extract the bytes to the data types specified in the register id.
        /// </summary>
        /// <param name="registerValue">Value as byes array from the response.</param>
        /// <param name="registerId">Register ID.</param>
        /// <returns></returns>
        private ValueType BytesToValue(byte[] registerValue, XprDriverRegisters registerId)
        {
            // The register's Description attribute chooses the decoding; any value other than
            // "float" is read as a 32-bit int.
            return registerId.ToDescriptionString().Equals("float") ? BitConverter.ToSingle(registerValue, 0) : BitConverter.ToInt32(registerValue, 0);
        }


        /// <summary>
        /// Set the register value with the type specified in <see cref="XprDriverRegisters"/>.
        /// </summary>
        /// <param name="registerValuePairXprDriver">Key value pair <see cref="KeyValuePair{TKey,TValue}"/>.</param>
        private void SetRegisterValueXprDriver(KeyValuePair<XprDriverRegisters, ValueType> registerValuePairXprDriver)
        {
            // Only the register id is converted to an int; the value keeps its boxed type, so a
            // float value is sent as a float.
            var registerValuePair = new KeyValuePair<int, ValueType>((int)registerValuePairXprDriver.Key
                , registerValuePairXprDriver.Value);
            SetRegisterValue(registerValuePair);
        }

        /// <inheritdoc />
        bool IXprDriverDeviceTransporter.ChangeModeToPro()
        {
            // These explicit implementations expose base class operations through the transporter
            // interface.
            return base.ChangeModeToPro();
        }

        /// <inheritdoc />
        bool IXprDriverDeviceTransporter.ChangeModeToSimple()
        {
            return base.ChangeModeToSimple();
        }

        /// <inheritdoc />
        bool IXprDriverDeviceTransporter.GoToDfuMode()
        {
            return base.GoToDfuMode();
        }

        /// <inheritdoc />
        int IXprDriverDeviceTransporter.GetBoardFirmwareId()
        {
            return base.GetBoardFirmwareId();
        }
    }
}
