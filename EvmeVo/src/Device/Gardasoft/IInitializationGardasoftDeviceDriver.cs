/*
 * Declares no members; its whole contract comes from IGardasoftGeneralDeviceDriver.
 */
using GeneralModuleCore.Device.Gardasoft;

namespace EvmeVo.Device.Gardasoft
{
    public interface IInitializationGardasoftDeviceDriver : IGardasoftGeneralDeviceDriver
    {
    }
}
