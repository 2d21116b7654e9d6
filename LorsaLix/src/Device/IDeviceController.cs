using LorsaLix.Dtos;

namespace LorsaLix.Device
{
    /// <summary>
    /// A connectable electronic unit. ElectronicsType is what identifies it once connected.
    /// </summary>
    public interface IDeviceController
    {
        ElectronicProperties ElectronicsType { get; }

        bool Connect(IDevicePort port);

        void Disconnect();

        bool IsConnected();

        bool Reconnect();
    }
}
