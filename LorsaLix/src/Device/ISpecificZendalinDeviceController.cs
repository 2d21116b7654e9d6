namespace LorsaLix.Device
{
    /// <summary>
    /// A controller of a board that speaks the Zendalin protocol, with its simple, advanced (pro)
    /// and firmware update (DFU) modes.
    /// </summary>
    public interface ISpecificZendalinDeviceController : ISpecificDeviceController
    {
        bool GoToDfuMode();

        bool ChangeModeToPro();

        bool ChangeModeToSimple();
    }
}
