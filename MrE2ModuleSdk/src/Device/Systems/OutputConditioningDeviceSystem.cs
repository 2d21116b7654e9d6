/*
 * Device system identifier with the fixed long Id 0x04, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class OutputConditioningDeviceSystem : IDeviceSystem
    {
        public long Id { get { return 0x04; } }
    }
}
