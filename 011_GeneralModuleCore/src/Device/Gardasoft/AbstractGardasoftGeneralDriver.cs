using System;
using System.IO.Ports;

namespace GeneralModuleCore.Device.Gardasoft
{
    /// <summary>
    /// A Gardasoft controller on a serial port (115200 baud, 8N1). A command is a line ended by a
    /// carriage return; the controller echoes it, adds its reply and ends with the '>' prompt.
    /// </summary>
    public abstract class AbstractGardasoftGeneralDriver : IGardasoftGeneralDeviceDriver
    {
        private const char Prompt = '>';

        private readonly object _driverLock = new object();
        private readonly SerialPort _comPort = new SerialPort
        {
            BaudRate = 115200,
            DataBits = 8,
            Parity = Parity.None,
            StopBits = StopBits.One,
            Handshake = Handshake.None,
            ReadTimeout = 1000,
            WriteTimeout = 1000
        };

        protected abstract void LogException(Exception exception);

        /// <summary>
        /// The reply without the echoed command and the prompt; null when the controller does not
        /// answer.
        /// </summary>
        public string SendCommandWithResponseLocked(string command)
        {
            lock (_driverLock)
            {
                try
                {
                    var reply = SendCommand(command);
                    if (reply.StartsWith(command))
                        reply = reply.Substring(command.Length);

                    return reply.Trim();
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    return null;
                }
            }
        }

        public void SendCommandWithNoResponseLocked(string command)
        {
            lock (_driverLock)
            {
                try
                {
                    SendCommand(command);
                }
                catch (Exception exception)
                {
                    LogException(exception);
                }
            }
        }

        /// <summary>
        /// Waits for the prompt, so the next command is not sent before this one is done.
        /// </summary>
        private string SendCommand(string command)
        {
            _comPort.DiscardInBuffer();
            _comPort.Write(command + "\r");
            return _comPort.ReadTo(Prompt.ToString());
        }

        public bool ConnectLocked(string portName)
        {
            lock (_driverLock)
            {
                try
                {
                    if (_comPort.IsOpen)
                        _comPort.Close();
                    _comPort.PortName = portName;
                    _comPort.Open();
                    return _comPort.IsOpen;
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    return false;
                }
            }
        }

        public void DisconnectLocked()
        {
            lock (_driverLock)
            {
                if (_comPort.IsOpen)
                    _comPort.Close();
            }
        }

        public bool IsConnectedLocked()
        {
            lock (_driverLock)
                return _comPort.IsOpen;
        }

        public bool ReconnectLocked()
        {
            lock (_driverLock)
            {
                try
                {
                    if (!_comPort.IsOpen)
                        _comPort.Open();
                    return _comPort.IsOpen;
                }
                catch (Exception exception)
                {
                    LogException(exception);
                    return false;
                }
            }
        }
    }
}
