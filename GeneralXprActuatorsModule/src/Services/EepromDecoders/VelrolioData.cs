namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    using System.Collections.Generic;
    using EepromDecodersModule.Dto;

    /// <summary>
    ///     Data class defining the Velrolio structure of the Xpr eeprom.
    /// </summary>
    public class VelrolioData
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="eepromValues">manufacturing and user data</param>
        public VelrolioData(List<EepromValue> eepromValues)
        {
            // The list is kept by reference and is not checked for null.
            this.EepromValues = eepromValues;
        }

        /// <summary>
        ///     manufacturing and user data
        /// </summary>
        public List<EepromValue> EepromValues { get; }
    }
}
