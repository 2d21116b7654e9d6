namespace GeneralModuleCore.Device.Gardasoft
{
    /// <summary>
    /// Driver of a Gardasoft controller: text commands, each answered by the controller. Every
    /// operation takes the driver's lock.
    /// </summary>
    public interface IGardasoftGeneralDeviceDriver
    {
        string SendCommandWithResponseLocked(string command);

        void SendCommandWithNoResponseLocked(string command);

        bool ConnectLocked(string portName);

        void DisconnectLocked();

        bool IsConnectedLocked();

        bool ReconnectLocked();
    }
}
