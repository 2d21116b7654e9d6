/*
 * UpdatedContent sets the ModifyExistingContent bit plus the 0b0100 bit.
 */
using System;

namespace EepromDecodersModule.Properties
{
    [Flags]
    public enum CollectionAccessType
    {
        None = 0b0000,
        Read = 0b0001,
        ModifyExistingContent = 0b0010,
        UpdatedContent = 0b0110
    }
}
