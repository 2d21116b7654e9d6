using LorsaLix.Dtos;

namespace XprDriverModuleSdk.Device.Properties
{
    /// <summary>
    /// EEPROM Version property.
    /// </summary>
    public class EepromVersionProperty : IProperty
    {
        /// <summary>
        /// Initializes EEPROM version property object.
        /// </summary>
        /// <param name="property">EEPROM Version property.</param>
        public EepromVersionProperty(string property = null)
        {
            // A null value is allowed and stored as is; the controller passes the EEPROM version
            // as a decimal string.
            Property = property;
        }

        /// <inheritdoc />
        /// <seealso cref="GeneralModuleCore.Dtos.GeneralProductProperties.PROPERTY_EEPROM_VERSION"/>        
        public int Id => 12;

        /// <inheritdoc />
        public string Property { get; }
    }
}
