/*
 * Adds the initialization transporter interface, which exposes firmware-version reading, to the
 * shared Gardasoft transporter.
 */
using GeneralModuleCore.Device.Gardasoft;

namespace EvmeVo.Device.Gardasoft
{
    public class InitializationGardasoftTransporter : AbstractGardasoftGeneralTransporter<IInitializationGardasoftDeviceDriver>,
        IInitializationGardasoftTransporter
    {
        public InitializationGardasoftTransporter()
        {
            // Each transporter instance creates and owns its own driver instance.
            Driver = new InitializationGardasoftDeviceDriver();
        }

        string IInitializationGardasoftTransporter.GetFirmwareVersion()
        {
            return GetFirmwareVersion();
        }
    }
}
