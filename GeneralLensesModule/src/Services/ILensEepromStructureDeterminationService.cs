namespace GeneralLensesModule.Services
{
    /// <summary>
    /// The size of a lens EEPROM, by the lens product type.
    /// </summary>
    public interface ILensEepromStructureDeterminationService
    {
        int GetMaximumNumberOfBytesInEeprom(string productType);
    }
}
