/*
 * Binds the abstract device driver base to IInitializationZendalinDriver, adding no members.
 */
using GeneralModuleCore.Device;

namespace EvmeVo.Device
{
    public class InitializationZendalinZendalinDriver : AbstractZendalinDeviceDriver, IInitializationZendalinDriver
    {

    }
}
