namespace LorsaLix.Device
{
    /// <summary>
    /// Identifies the electronic on a port: IsSupportedController tells whether the port's adapter
    /// can carry such an electronic, Connect reads its identity into ElectronicsType.
    /// </summary>
    public interface IInterceptorInitializationController : IDeviceController
    {
        bool IsSupportedController(IDevicePort port);
    }
}
