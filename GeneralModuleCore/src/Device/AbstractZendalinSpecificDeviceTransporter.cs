using System;
using System.Collections.Generic;
using System.Linq;
using GeneralModuleCore.Device.Errors;
using GeneralModuleCore.Device.Zendalin;
using LorsaLix.Dtos;
using SharedModuleSdk.Resources;

namespace GeneralModuleCore.Device
{
    /// <summary>
    /// Base of the board transporters of the device SDKs: register reads and writes, the error
    /// flags and the upload of arbitrary vectors into the vector pattern memory (VPM).
    /// </summary>
    public abstract class AbstractZendalinSpecificDeviceTransporter<TDriver, TInterfaceDriver> : AbstractZendalinDeviceTransporter<TDriver, TInterfaceDriver>
        where TDriver : TInterfaceDriver, new()
        where TInterfaceDriver : IZendalinDeviceDriver
    {
        /// <summary>
        /// Points of an arbitrary vector sent in one frame: 10 floats keep the payload at 45 bytes.
        /// </summary>
        private const int PointsInSingleMessage = 10;

        /// <summary>
        /// Every error state of the board; Code is its bit in the error flag register.
        /// </summary>
        public abstract IEnumerable<IDeviceErrorState> SpecificDeviceErrorList { get; }

        /// <summary>
        /// Byte offset of a channel's data block in the VPM when both channels hold numberOfPoints.
        /// </summary>
        protected abstract int GetStartIndex(int numberOfPoints, int channel);

        /// <summary>
        /// The EEPROM of the device on the board (mirror, actuator).
        /// </summary>
        public byte[] GetDeviceEepromBytes(int index, int length)
        {
            return GetMirrorEepromBytes(index, length);
        }

        /// <summary>
        /// The states whose bit is set in the error flag register. A board that does not answer
        /// gives DeviceNotResponding alone.
        /// </summary>
        public IDeviceErrorState[] GetDeviceErrorStates()
        {
            var errorFlags = GetSystemRegisterValue((int) ESystemValueRegisters.FwErrorFlag);
            if (errorFlags == -1)
                return new IDeviceErrorState[] {new DeviceNotResponding()};

            return SpecificDeviceErrorList.Where(errorState => (errorFlags & errorState.Code) != 0).ToArray();
        }

        protected byte[] ConstructMessage(ECommandId commandId, List<byte[]> registerIdsBytesList, List<byte[]> valuesBytesList = null, int numberOfRegisters = 1)
        {
            return ConstructMessage((SharedModuleSdk.Device.ECommandId) commandId, registerIdsBytesList, valuesBytesList, numberOfRegisters);
        }

        protected byte[] MergePartsOfMessage(byte[] payloadBytes, byte commandId)
        {
            return MergePartsOfMessage(payloadBytes, CalculateCrc(payloadBytes), commandId);
        }

        protected List<byte[]> GetRegisterIdsBytesArray(int[] registerIds)
        {
            return registerIds.Select(GetRegisterIdBytes).ToList();
        }

        /// <summary>
        /// More registers than fit in one frame are refused before anything is sent.
        /// </summary>
        protected void RegisterCountCheck(int numberOfRegisters)
        {
            if (numberOfRegisters > SharedModuleSdkConstants.MaxRegistersOneMessage)
                throw new ArgumentOutOfRangeException(nameof(numberOfRegisters), numberOfRegisters,
                    $"At most {SharedModuleSdkConstants.MaxRegistersOneMessage} registers fit in one message.");
        }

        /// <summary>
        /// Writes one register; an int value is sent as int, a float as float.
        /// </summary>
        protected void SetRegisterValue(KeyValuePair<int, ValueType> registerValuePair)
        {
            var message = ConstructMessage(ECommandId.SetValue, GetRegisterIdsBytesArray(new[] {registerValuePair.Key}),
                new List<byte[]> {ValueToBytes(registerValuePair.Value)});
            Driver.SendMessageNoResponseLocked(message);
        }

        /// <summary>
        /// Writes several registers in one frame.
        /// </summary>
        protected void SetMultipleRegistersValues(KeyValuePair<int, ValueType>[] registerValuePairs)
        {
            var message = ConstructMessage(ECommandId.SetMultipleValues,
                GetRegisterIdsBytesArray(registerValuePairs.Select(pair => pair.Key).ToArray()),
                registerValuePairs.Select(pair => ValueToBytes(pair.Value)).ToList(), registerValuePairs.Length);
            Driver.SendMessageNoResponseLocked(message);
        }

        /// <summary>
        /// How many points the next frame carries, e.g. 25 points go out as 10, 10 and 5.
        /// </summary>
        protected int GetCurrentNumberOfPoints(int numberOfPoints, int numberOfSentPoints)
        {
            return Math.Min(PointsInSingleMessage, numberOfPoints - numberOfSentPoints);
        }

        /// <summary>
        /// Writes the points numberOfSentPoints.. of a channel's vector as big-endian floats. The
        /// start index counts points, four bytes each, and the channel's block follows from
        /// GetStartIndex.
        /// </summary>
        protected void SetPointsInSingleMessage(int channel, IList<float> values, int startIndex, int currentNumberOfPoints,
            int numberOfSentPoints, int numberOfPoints)
        {
            var pointsBytes = new byte[currentNumberOfPoints * 4];
            for (var i = 0; i < currentNumberOfPoints; i++)
                Array.Copy(ValueToBytes(values[numberOfSentPoints + i]), 0, pointsBytes, i * 4, 4);

            SetVpmBytes(startIndex * 4 + GetStartIndex(numberOfPoints, channel) + numberOfSentPoints * 4, pointsBytes);
        }
    }
}
