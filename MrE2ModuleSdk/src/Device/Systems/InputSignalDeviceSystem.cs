/*
 * Device system identifier with the fixed long Id 0x01, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class InputSignalDeviceSystem : IDeviceSystem
    {
        public long Id { get { return 0x01; } }
    }
}
