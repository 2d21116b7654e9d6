namespace LorsaLix.Device
{
    /// <summary>
    /// Turns a device's operations into messages for its driver.
    /// </summary>
    public interface IDeviceTransporter
    {
        bool Connect(IDevicePort port);

        void Disconnect();

        bool IsConnected();

        bool Reconnect();

        string GetElectronicSerialNumber();
    }
}
