/*
 * Adds the initialization transporter interface to the shared Zendalin transporter. Its mode
 * switch and firmware-id read come from the base class.
 */
using GeneralModuleCore.Device.Zendalin;

namespace EvmeVo.Device.Zendalin
{
    public class InitializationZendalinTransporter :
        AbstractZendalinDeviceTransporter<InitializationZendalinZendalinDriver, IInitializationZendalinDriver>,
        IInitializationZendalinTransporter
    {
        /// <summary>
        /// Each explicit member calls the inherited method of the same name; explicit members are
        /// not reachable by simple name, so nothing recurses.
        /// </summary>
        bool IInitializationZendalinTransporter.ChangeModeToPro()
        {
            return ChangeModeToPro();
        }

        bool IInitializationZendalinTransporter.ChangeModeToSimple()
        {
            return ChangeModeToSimple();
        }

        int IInitializationZendalinTransporter.GetBoardFirmwareId()
        {
            return GetBoardFirmwareId();
        }
    }
}
