/*
 * Adapts the shared Zendalin COM-port driver to the initialization driver interface. Each explicit
 * IZendalinDeviceDriver member forwards to the inherited locked method of the same name.
 */
using GeneralModuleCore.Device.Zendalin;
using log4net;
using LorsaLix.Device;

namespace EvmeVo.Device.Zendalin
{
    public class InitializationZendalinZendalinDriver : AbstractZendalinComPortDeviceDriver, IInitializationZendalinDriver
    {
        /// <summary>
        /// These forward to base members, not to themselves, because an explicit implementation
        /// cannot be called by its simple name.
        /// </summary>
        bool IZendalinDeviceDriver.SendMessageNoResponseLocked(byte[] message) =>
            SendMessageNoResponseLocked(message);

        byte[] IZendalinDeviceDriver.SendMessageWithResponseLocked(byte[] message, int responseLength)
            => SendMessageWithResponseLocked(message, responseLength);

        bool IZendalinDeviceDriver.ChangeModeToProLocked() =>
            ChangeModeToProLocked();

        bool IZendalinDeviceDriver.ChangeModeToSimpleLocked() =>
            ChangeModeToSimpleLocked();

        bool IZendalinDeviceDriver.GoToDfuModeLocked() => 
            GoToDfuModeLocked();
    }
}
