/*
 * Extends the base device transporter contract with a firmware-version query.
 */
using LorsaLix.Device;

namespace EvmeVo.Device.Gardasoft
{
    public interface IInitializationGardasoftTransporter : IDeviceTransporter
    {
        string GetFirmwareVersion();
    }
}
