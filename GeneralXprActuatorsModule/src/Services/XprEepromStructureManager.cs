namespace GeneralXprActuatorsModule.Services
{
    using GeneralModuleUi.Services;
    using LorsaLix.Device;

    /// <summary>
    ///     Takes care of XprDriver structure
    /// </summary>
    public class XprDriverEepromStructureManager : IEepromStructureManager
    {
        /// <inheritdoc />
        public IEepromStructure InitializeStructure(byte[] eepromData)
        {
            return new XprDriverEepromStructure(eepromData);
        }

        /// <inheritdoc />
        public void UpdateEepromCrc(ISpecificDeviceController controller, IEepromStructure eepromStructure)
        {
            // no crc in XprDriver eeprom
        }

        /// <inheritdoc />
        public bool CheckEepromCrc(IEepromStructure eepromStructure)
        {
            // Always true, so no XprDriver image is rejected on CRC.
            return true;
        }
    }

    /// <summary>
    ///     Defines the structure of the XprDriver eeprom
    /// </summary>
    public class XprDriverEepromStructure : IEepromStructure
    {
        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="eepromData">the eeprom data as byte[]</param>
        public XprDriverEepromStructure(byte[] eepromData)
        {
            // Data is a copy of the given bytes.
            this.Data = new byte[eepromData.Length];
            eepromData.CopyTo(this.Data, 0);
        }

        /// <inheritdoc/>
        public byte[] Data { get; set; }
    }
}
