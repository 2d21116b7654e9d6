using EepromDecodersModule.Dto;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace EepromDecodersModule.EepromDecoders
{
    /// <summary>
    /// Reads EepromValue fields out of a raw EEPROM image. The image is one bit stream: bit n is
    /// bit n % 8 of byte n / 8, counted from the least significant bit, so a field that starts
    /// inside a byte takes that byte's upper bits as its lowest ones. The field's bits fill Bytes
    /// from the lowest bit of Bytes[0] up, which is the little-endian order GetValue reads.
    /// </summary>
    public abstract class AbstractEepromDecoder
    {
        protected const int BitsInByte = 8;

        private readonly bool _littleEndian;

        /// <summary>
        /// littleEndian is the byte order of every field whose own LittleEndian is null.
        /// </summary>
        protected AbstractEepromDecoder(bool littleEndian)
        {
            _littleEndian = littleEndian;
        }

        /// <summary>
        /// Decodes copies of the given fields, so a field table that is kept and decoded again
        /// does not change the values returned before.
        /// </summary>
        protected List<EepromValue> DecodeEepromKeyValues(byte[] bytes, List<EepromValue> eepromValues)
        {
            var bitArray = PreprocessByteArray(bytes);
            return eepromValues.Select(eepromValue =>
            {
                var decodedValue = new EepromValue(eepromValue.Name, eepromValue.StartIndex, eepromValue.BitLength,
                    eepromValue.ValueType, eepromValue.Func, eepromValue.LittleEndian);
                DecodeValue(bitArray, decodedValue);
                return decodedValue;
            }).ToList();
        }

        /// <summary>
        /// BitArray numbers the bits of each byte from the least significant one, as the image
        /// does.
        /// </summary>
        protected BitArray PreprocessByteArray(byte[] bytes)
        {
            return new BitArray(bytes);
        }

        /// <summary>
        /// Sets eepromValue.Bytes from its bits. Throws ArgumentOutOfRangeException when the
        /// field reaches past the image. A big-endian field gets its bytes swapped, which is only
        /// meaningful for fields of whole, aligned bytes.
        /// </summary>
        protected void DecodeValue(BitArray bitArray, EepromValue eepromValue)
        {
            var bytes = new byte[eepromValue.Bytes.Length];
            for (var i = 0; i < eepromValue.BitLength; i++)
            {
                if (bitArray[eepromValue.StartIndex + i])
                {
                    bytes[i / BitsInByte] |= (byte)(1 << (i % BitsInByte));
                }
            }

            if (!(eepromValue.LittleEndian ?? _littleEndian))
            {
                Array.Reverse(bytes);
            }

            eepromValue.Bytes = bytes;
        }
    }
}
