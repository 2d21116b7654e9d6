/*
 * Tells EepromValue.GetValue how to convert a field's raw bytes.
 */
namespace EepromDecodersModule.Dto
{
    public enum EValueType
    {
        String = 0,
        Uint16 = 1,
        Int = 2,
        SByte = 3,
        UInt = 4
    }
}
