namespace GeneralModuleUi.Services
{
    /// <summary>
    /// An EEPROM image parsed by an IEepromStructureManager; Data is the part its CRC covers.
    /// </summary>
    public interface IEepromStructure
    {
        byte[] Data { get; set; }
    }
}
