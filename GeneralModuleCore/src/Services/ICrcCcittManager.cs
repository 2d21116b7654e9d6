/*
 * Contract for computing 8-bit and 16-bit CRC-CCITT checksums over a byte array.
 */
using System;

namespace GeneralModuleCore.Services
{
    public interface ICrcCcittManager
    {
        Byte CrcCcitt8Bit(Byte[] data);
        UInt16 CrcCcitt16Bit(Byte[] data);
    }
}
