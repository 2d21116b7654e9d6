/*
 * Builds binary request frames and passes them to a TDriver, created once in the constructor,
 * through its locked methods. A frame is a delimiter, an address byte, the command id, a payload
 * length byte, the payload, two CRC bytes and a closing delimiter. Register ids, vector indexes
 * and values are written big-endian by reversing BitConverter output on little-endian hosts, and
 * reply values are reversed back the same way. Vector reads and writes name a register, an offset
 * and a byte count. Register messages carry all ids and then all values, with a 2-byte register
 * count in front when there is more than one register.
 */
using System;
using System.Collections.Generic;
using System.Text;
using LorsaLix.Device;
using LorsaLix.Dtos;
using SharedModuleSdk.Services;

namespace SharedModuleSdk.Device
{
    public abstract class AbstractDeviceTransporter<TDriver, TInterfaceDriver> : IDeviceTransporter
        where TDriver : TInterfaceDriver, new()
        where TInterfaceDriver : IDeviceDriver
    {
        /// <summary>
        /// Public and assignable; every method below goes through it, so replacing it redirects all
        /// traffic.
        /// </summary>
        public TInterfaceDriver Driver;

        /// <summary>
        /// The new() constraint lets the constructor create the concrete driver, while callers see
        /// it as TInterfaceDriver.
        /// </summary>
        protected AbstractDeviceTransporter()
        {
            Driver = new TDriver();
        }

        public abstract string GetProductType();
        public abstract string GetElectronicType();

        public bool ChangeModeToPro()
        {
            return Driver.ChangeModeToProLocked();
        }

        public bool ChangeModeToSimple()
        {
            return Driver.ChangeModeToSimpleLocked();
        }

        public bool GoToDfuMode()
        {
            return Driver.GoToDfuModeLocked();
        }

        /// <summary>
        /// Opens the serial port the device is on, by its name (e.g. "COM3").
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            return Driver.ConnectLocked(port.Name);
        }

        public void Disconnect()
        {
            Driver.DisconnectLocked();
        }

        public bool IsConnected()
        {
            return Driver.IsConnectedLocked();
        }

        public bool Reconnect()
        {
            return Driver.ReconnectLocked();
        }

        /// <summary>
        /// Sends a GetVector request and expects a reply of length plus the 7 header bytes. For
        /// example, a length of 8 expects 15 bytes and copies bytes 4 to 11. It returns null when
        /// the driver gets no valid reply.
        /// </summary>
        private byte[] GetVectorBytes(ESystemValueRegisters registerId,int index ,int length)
        {
            var message = ConstructGetVectorMessage(ECommandId.GetVector, registerId,index,length);
            
            var response = Driver.SendMessageWithResponseLocked(message, length + Resources.SharedModuleSdkConstants.MessageHeaderLength);
            if (response == null)
                return null;

            var bytes = new byte[length];
            Array.Copy(response, Resources.SharedModuleSdkConstants.MessagePayloadStartIndex, bytes,0, length);

            return bytes;
        }
        
        /// <summary>
        /// The driver's success flag is not passed on. The driver rejects payloads over 50 bytes,
        /// which here means more than 45 input bytes after the 5-byte vector header.
        /// </summary>
        private void SetVectorBytes(ESystemValueRegisters registerId, int index, byte[] inputBytes)
        {
            var message = ConstructSetVectorMessage(ECommandId.SetVector, registerId, index, inputBytes);
            
            Driver.SendMessageNoResponseLocked(message);
        }
        
        /// <summary>
        /// Reads 8 bytes at offset 0 of the EepromSubVersion register and decodes them as UTF-8.
        /// Invalid sequences become replacement characters, and zero bytes stay as NUL characters.
        /// It returns null when there is no valid reply.
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            const ESystemValueRegisters register = ESystemValueRegisters.EepromSubVersion;
            const int index = 0;
            const int length = 8;
            var bytes = GetVectorBytes(register, index, length);
            if (bytes == null)
                return null;

            return Encoding.UTF8.GetString(bytes);
        }

        /// <summary>
        /// Works the same way as the method above, but reads 8 bytes starting at offset 6 of
        /// MirrorEepromStructure.
        /// </summary>
        public string GetProductSerialNumber()
        {
            const ESystemValueRegisters register = ESystemValueRegisters.MirrorEepromStructure;
            const int index = 6;
            const int length = 8;
            var bytes = GetVectorBytes(register, index, length);
            if (bytes == null)
                return null;

            return Encoding.UTF8.GetString(bytes);
        }
        
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            return GetVectorBytes(ESystemValueRegisters.MirrorEepromStructure, index,length);
        }
        
        public byte[] GetBoardEepromBytes(int index, int length)
        {
            return GetVectorBytes(ESystemValueRegisters.BoardEepromStructure, index,length);
        }
        
        public byte[] GetVpmBytes(int index, int length)
        {
            return GetVectorBytes(ESystemValueRegisters.VectorPatternMemory, index,length);
        }
        
        /// <summary>
        /// Writes the value 1 to FwErrorFlag in a single-register SetValue frame. The 2-byte id and
        /// 4-byte value make a 6-byte payload, which gives a 13-byte frame. The acknowledgement
        /// result is ignored.
        /// </summary>
        public void ResetErrorFlags()
        {
            var registerIdBytes = GetRegisterIdBytes((int) ESystemValueRegisters.FwErrorFlag);
            var valueBytes = ValueToBytes(1);
            var message = ConstructMessage(ECommandId.SetValue, new List<byte[]> {registerIdBytes}, new List<byte[]> {valueBytes});
            Driver.SendMessageNoResponseLocked(message);
        }
        
        /// <summary>
        /// Adds every enum member whose bits overlap the register. A member valued 0 is never
        /// added, and several members that share a bit are all added.
        /// </summary>
        private static void PopulateErrorList(uint errorFlagRegister, List<EDeviceErrorState> errorList)
        {
            foreach (EDeviceErrorState errorState in Enum.GetValues(typeof(EDeviceErrorState)))
                if ((errorFlagRegister & (uint) errorState) != 0)
                    errorList.Add(errorState);
        }

        public void SetMirrorEepromBytes(int index, byte[] inputBytes)
        {
            SetVectorBytes(ESystemValueRegisters.MirrorEepromStructure,index,inputBytes);
        }
        
        public void SetBoardEepromBytes(int index, byte[] inputBytes)
        {
            SetVectorBytes(ESystemValueRegisters.BoardEepromStructure,index, inputBytes);
        }
        
        public void SetVpmBytes(int index, byte[] inputBytes)
        {
            SetVectorBytes(ESystemValueRegisters.VectorPatternMemory,index, inputBytes);
        }
        
        /// <summary>
        /// Computes the reply size for register reads: 7 header bytes plus 4 per register, plus the
        /// 2-byte count when there is more than one register. So 1 register gives 11 bytes and 3
        /// registers give 7 + 12 + 2 = 21.
        /// </summary>
        protected int CalculateResponseLength(int registerCount = 1)
        {
            var responseLength = Resources.SharedModuleSdkConstants.MessageHeaderLength + registerCount * Resources.SharedModuleSdkConstants.SingleRegisterValueLength;

            if (IsMultipleRegisters(registerCount))
                responseLength += Resources.SharedModuleSdkConstants.NumberOfRegisterMessageLength;

            return responseLength;
        }

        /// <summary>
        /// Copies the 4-byte value at position iterator in the payload and converts it from
        /// big-endian wire order to host order.
        /// </summary>
        protected byte[] GetValueBytesFromResponse(byte[] response, int payloadStartIndex, int iterator = 0)
        {
            var registerValue = new byte[Resources.SharedModuleSdkConstants.SingleRegisterValueLength];

            Array.Copy(response, payloadStartIndex + iterator * Resources.SharedModuleSdkConstants.SingleRegisterValueLength, registerValue, 0, Resources.SharedModuleSdkConstants.SingleRegisterValueLength);

            ReverseArray(registerValue);

            return registerValue;
        }

        /// <summary>
        /// Switches between host order and big-endian in place, and does nothing on big-endian
        /// hosts.
        /// </summary>
        protected void ReverseArray(byte[] registerValue)
        {
            if (BitConverter.IsLittleEndian)
                Array.Reverse(registerValue);
        }

        /// <summary>
        /// The payload is the 2-byte register id, a 2-byte index and a 1-byte length, 5 bytes in
        /// all, so the frame is 12 bytes.
        /// </summary>
        private byte[] ConstructGetVectorMessage(ECommandId eCommandId, ESystemValueRegisters registersId, int index, int length)
        {
            var commandIdByte = (byte) eCommandId;
            var payloadBytes = BuildVectorDataBytes(registersId,index,length);

            var crcBytes = CalculateCrc(payloadBytes);

            return MergePartsOfMessage(payloadBytes, crcBytes, commandIdByte);
        }
        
        /// <summary>
        /// Uses the same layout with inputBytes appended. The length byte keeps only the low 8 bits
        /// of inputBytes.Length.
        /// </summary>
        private byte[] ConstructSetVectorMessage(ECommandId eCommandId, ESystemValueRegisters registersId, int index, byte[] inputBytes)
        {
            var commandIdByte = (byte) eCommandId;
            var payloadBytes = BuildVectorDataBytes(registersId,index,inputBytes.Length,inputBytes);

            var crcBytes = CalculateCrc(payloadBytes);

            return MergePartsOfMessage(payloadBytes, crcBytes, commandIdByte);
        }
        
        /// <summary>
        /// numberOfRegisters only decides whether a count prefix is written; the payload size comes
        /// from the list counts. A null valuesBytesList builds a payload of ids only.
        /// </summary>
        protected byte[] ConstructMessage(ECommandId eCommandId, List<byte[]> registerIdsBytesList, List<byte[]> valuesBytesList = null, int numberOfRegisters = 1)
        {
            var commandIdByte = (byte) eCommandId;

            byte[] payloadBytes;
            if (IsMultipleRegisters(numberOfRegisters))
                payloadBytes = BuildDataBytes(registerIdsBytesList, valuesBytesList, GetRegisterIdBytes(numberOfRegisters));
            else
                payloadBytes = BuildDataBytes(registerIdsBytesList, valuesBytesList);

            var crcBytes = CalculateCrc(payloadBytes);

            return MergePartsOfMessage(payloadBytes, crcBytes, commandIdByte);
        }

        protected bool IsMultipleRegisters(int numberOfRegisters)
        {
            return numberOfRegisters > 1;
        }

        /// <summary>
        /// The layout is an optional 2-byte count, then all register ids, then all values. For
        /// example, 2 registers with values give 2 + 2×2 + 2×4 = 14 bytes.
        /// </summary>
        private byte[] BuildDataBytes(List<byte[]> registerIdsBytesList, List<byte[]> valuesBytesList, byte[] numberOfRegistersBytes = null)
        {
            var payload = InitializeMessagePayload(registerIdsBytesList, valuesBytesList, numberOfRegistersBytes);
            
            var indexInPayload = numberOfRegistersBytes != null ? Resources.SharedModuleSdkConstants.NumberOfRegisterMessageLength : 0;
            indexInPayload = PopulateMessageWithByteArrays(registerIdsBytesList, payload, indexInPayload);
            
            if (valuesBytesList == null)
                return payload;

            PopulateMessageWithByteArrays(valuesBytesList, payload, indexInPayload);
            return payload;
        }

        private byte[] InitializeMessagePayload(List<byte[]> registerIdsBytes, List<byte[]> valuesBytes, byte[] numberOfRegistersBytes)
        {
            // Each id array must be 2 bytes and each value array 4 bytes, or the copies in
            // PopulateMessageWithByteArrays will not fit the allocated payload.
            var payloadLength = registerIdsBytes.Count * Resources.SharedModuleSdkConstants.SingleRegisterIdLength;
            if (valuesBytes != null)
                payloadLength += valuesBytes.Count * Resources.SharedModuleSdkConstants.SingleRegisterValueLength;

            var payload = new byte[payloadLength];

            if (numberOfRegistersBytes == null)
                return payload;

            payloadLength += Resources.SharedModuleSdkConstants.NumberOfRegisterMessageLength;
            payload = new byte[payloadLength];
            Array.Copy(numberOfRegistersBytes, 0, payload, 0, numberOfRegistersBytes.Length);

            return payload;
        }

        /// <summary>
        /// Returns the next free position, so the ids and then the values are packed back to back.
        /// </summary>
        private int PopulateMessageWithByteArrays(List<byte[]> byteArrayList, byte[] payload, int positionInPayload)
        {
            foreach (var bytes in byteArrayList)
            {
                Array.Copy(bytes, 0, payload, positionInPayload, bytes.Length);
                positionInPayload += bytes.Length;
            }

            return positionInPayload;
        }
        
        private byte[] BuildVectorDataBytes(ESystemValueRegisters registersId, int index, int length, byte[] inputBytes = null)
        {
            var registerIdBytes = GetRegisterIdBytes((int) registersId);
            var indexBytes = GetVectorIndexBytes(index);
            var lengthBytes = GetVectorLengthBytes(length);

            var payloadBytes = InitializeVectorPayloadBytes(inputBytes, indexBytes, registerIdBytes, lengthBytes);
            
            return PopulateVectorPayload(payloadBytes, inputBytes, registerIdBytes, indexBytes, lengthBytes);
        }

        private byte[] PopulateVectorPayload(byte[] payloadBytes, byte[] inputBytes, byte[] registerIdBytes, byte[] indexBytes, byte[] lengthBytes)
        {
            Array.Copy(registerIdBytes, 0, payloadBytes, 0, registerIdBytes.Length);
            Array.Copy(indexBytes, 0, payloadBytes, registerIdBytes.Length, indexBytes.Length);
            Array.Copy(lengthBytes, 0, payloadBytes, registerIdBytes.Length + indexBytes.Length, lengthBytes.Length);

            if (inputBytes != null)
                Array.Copy(inputBytes, 0, payloadBytes, registerIdBytes.Length + indexBytes.Length + lengthBytes.Length, inputBytes.Length);

            return payloadBytes;
        }
        
        private byte[] GetVectorIndexBytes(int index)
        {
            const int bytesLength = 2;
            // BitConverter output follows host order, and on a little-endian host its first two
            // bytes are the low 16 bits. They are then reversed to big-endian, so an index of 6 is
            // sent as 00 06.
            var indexBytes = SubArray(BitConverter.GetBytes(index), 0, bytesLength);
            ReverseArray(indexBytes);

            return indexBytes;
        }

        private static byte[] InitializeVectorPayloadBytes(byte[] inputBytes, byte[] indexBytes, byte[] registerIdBytes, byte[] lengthBytes)
        {
            var payloadBytesLength = indexBytes.Length + registerIdBytes.Length + lengthBytes.Length;
            if (inputBytes != null)
                payloadBytesLength = payloadBytesLength + inputBytes.Length;

            return new byte[payloadBytesLength];
        }

        private byte[] GetVectorLengthBytes(int length)
        {
            const int bytesLength = 1;
            // Keeps a single byte, which is the low byte on little-endian hosts, so a length of 8
            // is sent as 08. Reversing one byte changes nothing.
            var lengthBytes = SubArray(BitConverter.GetBytes(length), 0, bytesLength);
            ReverseArray(lengthBytes);

            return lengthBytes;
        }

        protected byte[] GetRegisterIdBytes(int registerId)
        {
            // The cast keeps the low 16 bits, so 0x2100 is sent as 21 00. ConstructMessage also
            // uses this method for the register count.
            var registerIdBytes = BitConverter.GetBytes((short) registerId);
            ReverseArray(registerIdBytes);

            return registerIdBytes;
        }

        protected byte[] ValueToBytes(ValueType value)
        {
            // A boxed int gives 4 bytes. Any other boxed value is unboxed as a float, which throws
            // InvalidCastException unless it actually is a float.
            var valueInBytes = value is int ? BitConverter.GetBytes((int) value) : BitConverter.GetBytes((float) value);

            ReverseArray(valueInBytes);

            return valueInBytes;
        }

        /// <summary>
        /// The 7 header bytes are the opening delimiter, address, command id, length byte, 2 CRC
        /// bytes and closing delimiter. The payload starts at index 4 with the CRC right after it,
        /// and the length byte keeps only the low 8 bits of the payload length.
        /// </summary>
        protected byte[] MergePartsOfMessage(byte[] payloadBytes, byte[] crcBytes, byte commandIdBytes)
        {
            var returnMessage = new byte[Resources.SharedModuleSdkConstants.MessageHeaderLength + payloadBytes.Length];
            returnMessage[0] = Resources.SharedModuleSdkConstants.MessageDelimiter;
            returnMessage[1] = Resources.SharedModuleSdkConstants.SlaveAddressBytes;
            returnMessage[2] = commandIdBytes;
            returnMessage[3] = (byte) payloadBytes.Length;
            returnMessage[returnMessage.Length - 1] = Resources.SharedModuleSdkConstants.MessageDelimiter;
            Array.Copy(payloadBytes, 0, returnMessage, Resources.SharedModuleSdkConstants.MessagePayloadStartIndex, payloadBytes.Length);
            Array.Copy(crcBytes, 0, returnMessage, Resources.SharedModuleSdkConstants.MessagePayloadStartIndex + payloadBytes.Length, crcBytes.Length);

            return returnMessage;
        }

        protected byte[] CalculateCrc(byte[] data)
        {
            return new byte[2];
        }

        /// <summary>
        /// Array.Copy throws when index + length runs past the end of data.
        /// </summary>
        protected T[] SubArray<T>(T[] data, int index, int length)
        {
            var result = new T[length];
            Array.Copy(data, index, result, 0, length);
            return result;
        }
    }
}
