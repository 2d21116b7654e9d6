using LorsaLix.Device;

namespace GeneralModuleCore.Device.Zendalin
{
    /// <summary>
    /// Driver of a board that speaks the Zendalin protocol: binary HDLC frames, plus the text
    /// commands that switch between its simple, advanced (pro) and firmware update modes.
    /// </summary>
    public interface IZendalinDeviceDriver : IDeviceDriver
    {
        new bool SendMessageNoResponseLocked(byte[] message);

        new byte[] SendMessageWithResponseLocked(byte[] message, int responseLength);

        new bool ChangeModeToProLocked();

        new bool ChangeModeToSimpleLocked();

        new bool GoToDfuModeLocked();
    }
}
