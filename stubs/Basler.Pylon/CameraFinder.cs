// Stand-in for the Basler pylon .NET SDK's CameraFinder: there is no camera transport here, so
// the enumeration finds no camera.
using System.Collections.Generic;

namespace Basler.Pylon
{
    public static class CameraFinder
    {
        public static List<ICameraInfo> Enumerate()
        {
            return new List<ICameraInfo>();
        }
    }
}
