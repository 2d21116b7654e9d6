/*
 * Names a data series' origin: individual or batch measurement, or product defaults.
 */
namespace EepromDecodersModule.EepromDecoders
{
    public enum EOriginOfDataSeries
    {
        IndividualCharacterizationMeasurement,
        BatchCharacterizationMeasurement,
        ProductDefaultData
    }
}
