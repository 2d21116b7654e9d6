/*
 * Device system identifier with the fixed long Id 0x05, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class OutputSignalDeviceSystem : IDeviceSystem
    {

        public long Id { get { return 0x05; } }
    }
}
