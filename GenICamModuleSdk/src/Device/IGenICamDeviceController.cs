using LorsaLix.Device;

namespace GenICamModuleSdk.Device
{
    /// <summary>
    /// A connected GenICam camera as the platform, the camera widgets and the FoV setup use it:
    /// the camera operations of its driver. The connection members both bases declare are
    /// declared once more here, so that calls on this interface are not ambiguous.
    /// </summary>
    public interface IGenICamDeviceController : ISpecificDeviceController, IGenICamGeneralDeviceDriver
    {
        new bool Connect(IIpAddressPortPair ipAddressPortPair);

        new void Disconnect();

        new bool IsConnected();

        new bool Reconnect();
    }
}
