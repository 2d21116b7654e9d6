/*
 * Extends the base transporter with the Zendalin board's pro/simple mode switch and a read of its
 * numeric firmware id.
 */
using LorsaLix.Device;

namespace EvmeVo.Device.Zendalin
{
    public interface IInitializationZendalinTransporter : IDeviceTransporter
    {
        bool ChangeModeToPro();
        
        bool ChangeModeToSimple();

        int GetBoardFirmwareId();
    }
}
