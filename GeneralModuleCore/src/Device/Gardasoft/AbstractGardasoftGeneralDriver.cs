using System;
using System.IO.Ports;
using System.Net.Sockets;
using System.Text;

namespace GeneralModuleCore.Device.Gardasoft
{
    /// <summary>
    /// A Gardasoft controller on a serial port (115200 baud, 8N1) or over TCP. A command is a line
    /// ended by a carriage return; the controller echoes it, adds its reply and ends with the '>'
    /// prompt.
    /// </summary>
    public abstract class AbstractGardasoftGeneralDriver : IGardasoftGeneralDeviceDriver
    {
        private const char Prompt = '>';

        private const int Timeout = 1000;

        private readonly object _driverLock = new object();
        private readonly SerialPort _comPort = new SerialPort
        {
            BaudRate = 115200,
            DataBits = 8,
            Parity = Parity.None,
            StopBits = StopBits.One,
            Handshake = Handshake.None,
            ReadTimeout = Timeout,
            WriteTimeout = Timeout
        };

        /// <summary>
        /// The TCP connection while the controller is reached over Ethernet, else null.
        /// </summary>
        private TcpClient _tcpClient;

        /// <summary>
        /// The address and port of the last Ethernet connection, for Reconnect; null on a serial
        /// port.
        /// </summary>
        private string _host;
        private int _tcpPort;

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
            if (_tcpClient == null)
            {
                _comPort.DiscardInBuffer();
                _comPort.Write(command + "\r");
                return _comPort.ReadTo(Prompt.ToString());
            }

            var stream = _tcpClient.GetStream();
            while (stream.DataAvailable)
                stream.ReadByte();
            var commandBytes = Encoding.ASCII.GetBytes(command + "\r");
            stream.Write(commandBytes, 0, commandBytes.Length);

            // Read byte by byte up to the prompt; a closed connection ends the reply too.
            var reply = new StringBuilder();
            int received;
            while ((received = stream.ReadByte()) >= 0 && received != Prompt)
                reply.Append((char)received);
            return reply.ToString();
        }

        public bool ConnectLocked(string portName)
        {
            lock (_driverLock)
            {
                try
                {
                    CloseTcpClient();
                    _host = null;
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

        /// <summary>
        /// Opens a TCP connection to the controller at host:port, in place of the serial port.
        /// </summary>
        public bool ConnectLocked(string host, int port)
        {
            lock (_driverLock)
            {
                if (_comPort.IsOpen)
                    _comPort.Close();
                _host = host;
                _tcpPort = port;
                return OpenTcpClient();
            }
        }

        public void DisconnectLocked()
        {
            lock (_driverLock)
            {
                if (_comPort.IsOpen)
                    _comPort.Close();
                CloseTcpClient();
            }
        }

        public bool IsConnectedLocked()
        {
            lock (_driverLock)
                return _comPort.IsOpen || (_tcpClient?.Connected ?? false);
        }

        public bool ReconnectLocked()
        {
            lock (_driverLock)
            {
                if (_host != null)
                    return (_tcpClient?.Connected ?? false) || OpenTcpClient();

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

        private bool OpenTcpClient()
        {
            CloseTcpClient();
            try
            {
                _tcpClient = new TcpClient { ReceiveTimeout = Timeout, SendTimeout = Timeout };
                _tcpClient.Connect(_host, _tcpPort);
                return true;
            }
            catch (Exception exception)
            {
                LogException(exception);
                CloseTcpClient();
                return false;
            }
        }

        private void CloseTcpClient()
        {
            _tcpClient?.Dispose();
            _tcpClient = null;
        }
    }
}
