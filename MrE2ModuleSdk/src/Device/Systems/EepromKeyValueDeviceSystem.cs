/*
 * Device system identifier with the fixed long Id 0x0A, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class EepromKeyValueDeviceSystem:IDeviceSystem
    {
        public long Id { get { return 0x0A; } }
    }
}
