using LorsaLix.Device;

namespace ElE4ModuleSdk.Device
{
    /// <summary>
    /// The controller of an El-E-4 lens driver, a lens electronic whose module this program does
    /// not hold: a setup only tells it apart from its other controllers.
    /// </summary>
    public interface IElE4DeviceController : ISpecificDeviceController
    {
    }
}
