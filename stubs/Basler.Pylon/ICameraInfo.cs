// Stand-in for the Basler pylon .NET SDK's ICameraInfo: the device information of one camera,
// read by key ("IpAddress", "PortNr", "FriendlyName", "SerialNumber").
namespace Basler.Pylon
{
    public interface ICameraInfo
    {
        string GetValueOrDefault(string key, string defaultValue);
    }
}
