using SharedModuleSdk.Device;

namespace GeneralModuleCore.Device.Zendalin
{
    /// <summary>
    /// Transporter of a Zendalin board: SharedModuleSdk's frame building, vector access and
    /// firmware register getters over a Zendalin driver.
    /// </summary>
    public abstract class AbstractZendalinDeviceTransporter<TDriver, TInterfaceDriver> : AbstractSpecificDeviceTransporter<TDriver, TInterfaceDriver>
        where TDriver : TInterfaceDriver, new()
        where TInterfaceDriver : IZendalinDeviceDriver
    {
        /// <summary>
        /// A Zendalin board is not asked for type names: its board firmware id tells its type.
        /// </summary>
        public override string GetProductType()
        {
            return null;
        }

        public override string GetElectronicType()
        {
            return null;
        }
    }
}
