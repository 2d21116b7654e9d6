/*
 * Extends the device transporter contract with pro/simple mode switching and board firmware id
 * lookup.
 */
using LorsaLix.Device;


namespace EvmeVo.Device
{
    public interface IInitializationZendalinTransporter : IDeviceTransporter
    {
        bool ChangeModeToPro();
        bool ChangeModeToSimple();
        int GetBoardFirmwareId();
    }
}
