/*
 * Lists what an assertion can check: true, false, null, not null.
 */
namespace EepromDecodersModule.Properties
{
    public enum AssertionConditionType
    {
        IS_TRUE,
        IS_FALSE,
        IS_NULL,
        IS_NOT_NULL
    }
}
