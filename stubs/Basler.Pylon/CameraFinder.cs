// Stand-in for the Basler pylon .NET SDK's CameraFinder: the camera on the network here is the
// simulated GigE camera of the BGAPI2 stand-in, on this machine; the enumeration lists it.
using System.Collections.Generic;
using BGAPI2;

namespace Basler.Pylon
{
    public static class CameraFinder
    {
        public static List<ICameraInfo> Enumerate()
        {
            return new List<ICameraInfo>
            {
                new CameraInfo(new Dictionary<string, string>
                {
                    {"IpAddress", SimulatedGigECamera.IpAddress},
                    {"PortNr", SimulatedGigECamera.ControlPort.ToString()},
                    {"FriendlyName", SimulatedGigECamera.FriendlyName},
                    {"SerialNumber", SimulatedGigECamera.SerialNumber}
                })
            };
        }
    }
}
