using GeneralModuleCore.Device;

namespace EvmeVo.Device
{
    /// <summary>
    /// This class implements the IDeviceDriver interface.
    /// </summary>
    public class InitializationDriver
        : AbstractDeviceDriver, IInitializationDriver
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public InitializationDriver()
        {
        }
    }
}
