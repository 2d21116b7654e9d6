using LorsaLix.Device;

namespace XprDriverModuleSdk.Device.Systems
{
    /// <summary>
    /// Input System device system.
    /// </summary>
    public class InputSystemDeviceSystem : IDeviceSystem
    {
        /// <inheritdoc />
        public long Id => 2L;
    }
}
