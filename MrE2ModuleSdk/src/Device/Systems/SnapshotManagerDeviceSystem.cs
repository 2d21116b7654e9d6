/*
 * Device system identifier with the fixed long Id 0x09, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class SnapshotManagerDeviceSystem:IDeviceSystem
    {
        public long Id { get { return 0x09; } }
    }
}
