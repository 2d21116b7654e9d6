/*
 * Declares conversions between radians and degrees for single-precision angle values.
 */
namespace MrE2ModuleSdk.Services
{
    public interface IConvertManager
    {
        float ConvertRadiansToDegrees(float radians);

        float ConvertDegreesToRadians(float degrees);
    }
}
