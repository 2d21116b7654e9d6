namespace GeneralXprActuatorsModule.Services.EepromDecoders
{
    /// <summary>
    ///     Data class defining the Xpr eeprom structure.
    /// </summary>
    public class XprEepromStructure
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="tiCommonActuatorInterfaceStructure">structure containing parameters controlling XPRdriver</param>
        /// <param name="velrolioData">structure for manufacturing and user data</param>
        public XprEepromStructure(TiCommonActuatorInterfaceStructure tiCommonActuatorInterfaceStructure, VelrolioData velrolioData)
        {
            // Both parts are stored as given without null checks. The CSV export dereferences
            // both.
            this.TiCommonActuatorInterfaceStructure = tiCommonActuatorInterfaceStructure;
            this.VelrolioData = velrolioData;
        }

        /// <summary>
        ///     structure containing parameters controlling XPRdriver
        /// </summary>
        public TiCommonActuatorInterfaceStructure TiCommonActuatorInterfaceStructure { get; }

        /// <summary>
        ///     structure for manufacturing and user data
        /// </summary>
        public VelrolioData VelrolioData { get; }
    }
}
