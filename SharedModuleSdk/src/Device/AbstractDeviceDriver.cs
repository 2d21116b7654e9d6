/*
 * Drives a serial-port device with framed binary messages. Each send waits a few milliseconds,
 * checks the declared payload length, reopens the port if it is closed, HDLC-stuffs the frame,
 * writes it and reads back a fixed-length reply whose command byte must echo the request. Replies
 * are unstuffed; when escapes make a reply shorter, the missing bytes are read afterwards. Mode
 * switches mix plain text lines with this binary path, and pro mode is detected by whether a query
 * frame gets a valid reply. Every protected method here is reached through the base class lock.
 */
using System;
using System.IO.Ports;
using System.Threading;
using SharedModuleSdk.Resources;
using SharedModuleSdk.Services;

namespace SharedModuleSdk.Device
{
    public abstract class AbstractDeviceDriver : AbstractLockDriver
    {
        /// <summary>
        /// Connect sets the port's settings and opens it, and Reconnect reopens it later with the
        /// same settings.
        /// </summary>
        private readonly SerialPort _comPort = new SerialPort();
        private readonly IHdlcByteStuffingService _hdlcByteStuffingService = new HdlcByteStuffingService();

        /// <summary>
        /// Returns true only when the 7-byte acknowledgement echoes the command byte and has an
        /// empty payload. It returns false if the payload is too long, the port cannot be opened or
        /// the read throws.
        /// </summary>
        protected override bool SendMessageNoResponse(byte[] message)
        {
            // Waits 5 ms before every frame to space out consecutive sends.
            Thread.Sleep(SharedModuleSdkConstants.MessageRateSleepValue);

            // The length is checked on the unstuffed frame, so escape bytes added by stuffing do
            // not count toward the 50-byte limit.
            if (!IsPayloadLengthValid(message)) return false;

            EnsureComPortOpen();

            if (!_comPort.IsOpen) return false;

            // Clears stale input so the read that follows sees only this frame's acknowledgement.
            DiscardBuffers();

            message = _hdlcByteStuffingService.HdlcByteStuffing(message);

            _comPort.Write(message, 0, message.Length);

            // Stuffing starts at index 1, and the address byte in these frames is not a special
            // byte, so index 2 of the stuffed frame still holds the command id.
            return GetOkMessage(message);
        }

        private bool GetOkMessage(byte[] message)
        {
            // Waits 10 ms so the device has time to answer before the read.
            Thread.Sleep(SharedModuleSdkConstants.ResponseSleepValue);

            var response = new byte[SharedModuleSdkConstants.OkMessageLength];

            try
            {
                // Any exception from the read, such as a timeout, becomes false.
                _comPort.Read(response, 0, SharedModuleSdkConstants.OkMessageLength);

                return IsOkMessageValid(message, response);
            }
            catch
            {
                return false;
            }
        }

        private bool IsOkMessageValid(byte[] message, byte[] response)
        {
            // An acknowledgement must echo the command id at index 2 and carry a zero payload
            // length at index 3.
            return response[2] == message[2] && response[3] == 0;
        }

        private bool IsPayloadLengthValid(byte[] message)
        {
            // Index 3 is the payload length byte written by MergePartsOfMessage.
            return message[3] <= SharedModuleSdkConstants.MaxMessagePayloadLength;
        }

        /// <summary>
        /// Returns the unstuffed reply of responseLength bytes. It returns null when the frame is
        /// rejected, the port stays closed, a read throws, or no attempt gets a reply that echoes
        /// the command id.
        /// </summary>
        protected override byte[] SendMessageWithResponse(byte[] message, int responseLength)
        {
            Thread.Sleep(SharedModuleSdkConstants.MessageRateSleepValue);

            if (!IsPayloadLengthValid(message)) return null;

            EnsureComPortOpen();

            if (!_comPort.IsOpen) return null;

            // There is no discard here because TryToGetResponse clears both buffers before each
            // write.
            message = _hdlcByteStuffingService.HdlcByteStuffing(message);
            var response = TryToGetResponse(message, responseLength, SharedModuleSdkConstants.ReadValueAttempts);

            if (response == null) return null;

            // This check is needed because TryToGetResponse returns its last buffer even when
            // every attempt mismatched.
            return !IsResponseValid(message, response) ? null : response;
        }

        private bool IsResponseValid(byte[] message, byte[] response)
        {
            return response[2] == message[2];
        }

        /// <summary>
        /// Resends the frame until a reply echoes its command byte, with at most numberOfAttempts
        /// tries (3 from the caller). The buffer starts zeroed, so the first pass runs unless the
        /// command id is 0. With 0 attempts the zero buffer is returned, and the caller rejects it.
        /// </summary>
        private byte[] TryToGetResponse(byte[] message, int responseLength, int numberOfAttempts)
        {
            var response = new byte[responseLength];

            while (response[2] != message[2])
            {
                if (numberOfAttempts == 0) break;

                DiscardBuffers();
                _comPort.Write(message, 0, message.Length);


                Thread.Sleep(SharedModuleSdkConstants.ResponseSleepValue);

                try
                {
                    _comPort.Read(response, 0, responseLength);
                    // Unstuffing removes one byte per escape pair, so the array can be shorter
                    // than the one read. For example, a 15-byte read holding one escape pair
                    // unstuffs to 14 bytes with specialCharacters set to 1.
                    response = _hdlcByteStuffingService.HdlcByteUnstuffing(response, out var specialCharacters);
                    if (specialCharacters > 0)
                        response = GetRemainingBytesOfResponse(responseLength, specialCharacters, response);
                }
                catch
                {
                    // A throwing read abandons all remaining attempts.
                    return null;
                }

                numberOfAttempts--;
            }

            return response;
        }

        /// <summary>
        /// Reads the bytes that escape pairs pushed past the first read and unstuffs them,
        /// recursing if they held escapes too. It then appends them after response in a new
        /// responseLength-byte array. In the example above, one more byte is read and copied to
        /// index 14.
        /// </summary>
        private byte[] GetRemainingBytesOfResponse(int responseLength, int specialCharacters, byte[] response)
        {
            var remainingBytes = new byte[specialCharacters];

            _comPort.Read(remainingBytes, 0, specialCharacters);
            remainingBytes = _hdlcByteStuffingService.HdlcByteUnstuffing(remainingBytes, out var remainingSpecialCharacters);
            if (remainingSpecialCharacters > 0)
                remainingBytes = GetRemainingBytesOfResponse(specialCharacters, remainingSpecialCharacters, remainingBytes);
            var secondTryBytes = new byte[responseLength];
                
            Array.Copy(response, 0, secondTryBytes, 0, response.Length);
            Array.Copy(remainingBytes, 0, secondTryBytes, response.Length, specialCharacters);
                
            return secondTryBytes;
        }

        private void DiscardBuffers()
        {
            _comPort.DiscardInBuffer();
            _comPort.DiscardOutBuffer();
        }

        /// <summary>
        /// Applies the serial settings, closing an open port first, then opens the port. It returns
        /// false if Open throws, for example when the port name does not exist or the port is in
        /// use. Unlike Reconnect, it does not request pro mode.
        /// </summary>
        protected override bool Connect(string portName)
        {
            ConfigureSerialPort(portName);
            
            try
            {
                _comPort.Open();
                return _comPort.IsOpen;
            }
            catch (Exception)
            {
                return false;
            }
        }

        protected override void Disconnect()
        {
            if (_comPort.IsOpen)
                _comPort.Close();
        }

        protected override bool IsConnected()
        {
            return _comPort.IsOpen;
        }

        /// <summary>
        /// Returns true at once if the port is already open. Otherwise it reopens the port with the
        /// current settings and requests pro mode. The result of that request is not used; only
        /// whether the port is open decides the return value.
        /// </summary>
        protected override bool Reconnect()
        {
            if (_comPort.IsOpen) return true;
            
            try
            {
                _comPort.Open();
                ChangeModeToPro();
                return _comPort.IsOpen;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Switches to simple mode first, then writes the DFU request as a text line. It returns
        /// true once the line is written, without waiting for any reply.
        /// </summary>
        protected override bool GoToDfuMode()
        {
            EnsureComPortOpen();
            
            if (!_comPort.IsOpen) return false;

            ChangeModeToSimple();
            
            DiscardBuffers();
            _comPort.Write(SharedModuleSdkConstants.GoToDfuMessage);

            return true;
        }
        
        /// <summary>
        /// A valid reply to the query frame means pro mode is already on. Otherwise the text
        /// command is written, and true is returned without confirming the switch.
        /// </summary>
        protected override bool ChangeModeToPro()
        {
            EnsureComPortOpen();
            
            if (!_comPort.IsOpen) return false;
            
            if (!IsProModeEnabled())
            {
                DiscardBuffers();
                _comPort.Write(SharedModuleSdkConstants.GoToProModeMessage);
            }
            
            return true;
        }

        /// <summary>
        /// Sends the binary switch frame only when the query shows pro mode is on. The frame's
        /// acknowledgement result is not returned.
        /// </summary>
        protected override bool ChangeModeToSimple()
        {
            EnsureComPortOpen();
            
            if (!_comPort.IsOpen) return false;

            if (IsProModeEnabled())
                SendMessageNoResponse(SharedModuleSdkConstants.ChangeModeToSimpleMessage);
            
            return true;
        }

        /// <summary>
        /// A null reply, whether from a timeout, a mismatch or a closed port, is read as pro mode
        /// being off.
        /// </summary>
        private bool IsProModeEnabled()
        {
            return SendMessageWithResponse(SharedModuleSdkConstants.IsProModeEnabledMessage, SharedModuleSdkConstants.IsProModeEnabledMessageResponseLength) != null;
        }

        /// <summary>
        /// Reconnect also requests pro mode, so a send on a closed port first reopens it and issues
        /// the query frame. The nested call finds the port open, so this does not recurse further.
        /// </summary>
        private void EnsureComPortOpen()
        {
            if (!_comPort.IsOpen)
                Reconnect();
        }

        /// <summary>
        /// An open port is closed first because SerialPort does not allow PortName to change while
        /// the port is open. The framing is 8 data bits, no parity, one stop bit and no handshake,
        /// at 256000 baud.
        /// </summary>
        private void ConfigureSerialPort(string portName)
        {
            if (_comPort.IsOpen)
                _comPort.Close();

            _comPort.PortName = portName;
            _comPort.DataBits = 8;
            _comPort.Parity = Parity.None;
            _comPort.StopBits = StopBits.One;
            _comPort.Handshake = Handshake.None;
            
            _comPort.BaudRate = 256000;
            _comPort.ReadTimeout = 100;
            _comPort.ReadTimeout = 1000;
        }
    }
}
