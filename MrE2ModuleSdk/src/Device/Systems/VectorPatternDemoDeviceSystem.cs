/*
 * Device system identifier with the fixed long Id 0x63, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class VectorPatternDemoDeviceSystem : IDeviceSystem
    {
        public long Id { get { return 0x63; } }
    }
}
