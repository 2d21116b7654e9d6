using GeneralModuleCore.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Device
{
    /// <summary>
    /// This class allows the communication with a generic device.
    /// </summary>
    public class InitializationTransporter 
        : AbstractDeviceTransporter<InitializationDriver, IInitializationDriver>,
        IInitializationTransporter
    {
        /// <summary>
        /// This function returns the type of the laser product board.
        /// </summary>
        /// <returns> Returns the laser product board type as a string. </returns>
        public override string GetProductType()
        {
            // A fixed string, returned without querying the hardware, so every connected device
            // reports this product board type.
            return "MR-15-30";
        }

        /// <summary>
        /// This function returns the type of the electronic board.
        /// </summary>
        /// <returns> Returns the electronic board type as a string. </returns>
        public override string GetElectronicType()
        {
            // A fixed string, returned without querying the hardware, and identical to the value
            // the dummy transporter reports.
            return "MR-E-2";
        }
    }
}
