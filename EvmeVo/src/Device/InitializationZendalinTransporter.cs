using GeneralModuleCore.Device;

namespace EvmeVo.Device
{
    /// <summary>
    /// Explicit interface members expose the base class's mode switching and firmware id through
    /// IInitializationZendalinTransporter.
    /// </summary>
    public class InitializationZendalinTransporter : AbstractZendalinDeviceTransporter<InitializationZendalinZendalinDriver, IInitializationZendalinDriver>, IInitializationZendalinTransporter
    {
        bool IInitializationZendalinTransporter.ChangeModeToPro()
        {
            return base.ChangeModeToPro();
        }

        bool IInitializationZendalinTransporter.ChangeModeToSimple()
        {
            return base.ChangeModeToSimple();
        }

        int IInitializationZendalinTransporter.GetBoardFirmwareId()
        {
            return base.GetBoardFirmwareId();
        }
    }
}
