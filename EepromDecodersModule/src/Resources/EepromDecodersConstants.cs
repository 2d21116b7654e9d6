/*
 * Holds the default EEPROM size, 256, as a compile-time constant.
 */
namespace EepromDecodersModule.Resources
{
    public static class EepromDecodersConstants
    {
        public const int DefaultEepromSize = 256;
    }
}
