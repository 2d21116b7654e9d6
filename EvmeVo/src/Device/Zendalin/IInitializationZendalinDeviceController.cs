using LorsaLix.Device;

namespace EvmeVo.Device.Zendalin
{
    /// <summary>
    /// Reads the identity of a Zendalin board on a port.
    /// </summary>
    public interface IInitializationZendalinDeviceController : IDeviceController
    {
    }
}
