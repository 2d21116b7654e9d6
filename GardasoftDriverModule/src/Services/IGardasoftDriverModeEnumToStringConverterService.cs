namespace GardasoftDriverModule.Services
{
    public interface IGardasoftDriverModeEnumToStringConverterService
    {
        /// <summary>
        /// The name of the operation mode as the configuration widget shows it.
        /// </summary>
        string ConverModeToString(EGardasoftDriverMode mode);
    }
}
