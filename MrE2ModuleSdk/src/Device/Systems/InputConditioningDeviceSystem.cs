/*
 * Device system identifier with the fixed long Id 0x02, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class InputConditioningDeviceSystem : IDeviceSystem
    {
        public long Id { get { return 0x02; } }
    }
}
