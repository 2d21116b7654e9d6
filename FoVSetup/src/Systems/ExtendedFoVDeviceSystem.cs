/*
 * Declares a device system whose identifier is always the constant 1.
 */
using LorsaLix.Device;

namespace FoVSetup.Systems
{
    public class ExtendedFoVDeviceSystem : IDeviceSystem
    {
        public long Id => 1L;
    }
}
