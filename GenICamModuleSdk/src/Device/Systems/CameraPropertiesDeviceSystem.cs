using LorsaLix.Device;

namespace GenICamModuleSdk.Device.Systems
{
    /// <summary>
    /// The camera properties system of a GenICam camera.
    /// </summary>
    public class CameraPropertiesDeviceSystem : IDeviceSystem
    {
        public long Id => 1L;
    }
}
