/*
 * Device system identifier with the fixed long Id 0x0C, the same for every instance.
 */
using LorsaLix.Device;

namespace MrE2ModuleSdk.Device.Systems
{
    public class MirrorEepromReadWriteDeviceSystem:IDeviceSystem
    {

        public long Id { get { return 0x0C; } }
    }
}
