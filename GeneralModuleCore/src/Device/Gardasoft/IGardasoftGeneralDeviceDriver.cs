namespace GeneralModuleCore.Device.Gardasoft
{
    /// <summary>
    /// Driver of a Gardasoft controller: text commands, each answered by the controller, on a serial
    /// port or over TCP. Every operation takes the driver's lock.
    /// </summary>
    public interface IGardasoftGeneralDeviceDriver
    {
        string SendCommandWithResponseLocked(string command);

        void SendCommandWithNoResponseLocked(string command);

        bool ConnectLocked(string portName);

        /// <summary>
        /// Connects over TCP instead of a serial port.
        /// </summary>
        bool ConnectLocked(string host, int port);

        void DisconnectLocked();

        bool IsConnectedLocked();

        bool ReconnectLocked();
    }
}
