using LorsaLix.Device;

namespace EvmeVo.Device.Gardasoft
{
    /// <summary>
    /// Reads the identity of a Gardasoft controller on a port.
    /// </summary>
    public interface IInitializationGardasoftController : IDeviceController
    {
    }
}
