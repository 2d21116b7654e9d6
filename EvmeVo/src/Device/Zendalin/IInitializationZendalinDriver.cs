/*
 * Declares no members; its whole contract comes from IZendalinDeviceDriver.
 */
using GeneralModuleCore.Device.Zendalin;

namespace EvmeVo.Device.Zendalin
{
    public interface IInitializationZendalinDriver : IZendalinDeviceDriver
    {
    }
}
