/*
 * Declares a driver that takes everything from AbstractZendalinDeviceDriver, adding no members.
 */
using GeneralModuleCore.Device;

namespace MrE2ModuleSdk.Device
{
    public class MrE2ForMr15Dash30DeviceDriver:AbstractZendalinDeviceDriver, IMrE2ForMr15Dash30DeviceDriver
    {
    }
}
