namespace LorsaLix.Device
{
    /// <summary>
    /// The transport of one device (a serial port). Every operation takes the driver's lock, so a
    /// request and its reply are not interleaved with another thread's traffic.
    /// </summary>
    public interface IDeviceDriver
    {
        bool SendMessageNoResponseLocked(byte[] message);

        byte[] SendMessageWithResponseLocked(byte[] message, int responseLength);

        bool ConnectLocked(string portName);

        void DisconnectLocked();

        bool IsConnectedLocked();

        bool ReconnectLocked();

        bool ChangeModeToProLocked();

        bool ChangeModeToSimpleLocked();

        bool GoToDfuModeLocked();
    }
}
