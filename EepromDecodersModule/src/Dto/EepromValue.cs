/*
 * Describes one EEPROM field by start position and bit length, holds its raw bytes and turns them
 * into a value on demand. The constructor only sizes Bytes, which starts zeroed and is meant to be
 * filled before GetValue is called. GetValue decodes Bytes according to ValueType and then passes
 * the result through Func, which does any scaling.
 */
using System;
using System.Text;

namespace EepromDecodersModule.Dto
{
    public class EepromValue
    {
        public EepromValue(
            string name,
            int startIndex,
            int bitLength,
            EValueType valueType,
            Func<object, object> func,
            bool? littleEndian = null)
        {
            Name = name;
            StartIndex = startIndex;
            BitLength = bitLength;
            ValueType = valueType;

            // Rounds bits up to whole bytes: 12 bits gives (12 + 7) / 8 = 2 bytes, and 1 bit gives
            // 1 byte.
            var byteLength = (bitLength + 7) / 8;
            Bytes = new byte[byteLength];

            Func = func;

            LittleEndian = littleEndian;
        }

        public string Name { get; set; }

        public int StartIndex { get; set; }

        public int BitLength { get; set; }

        public EValueType ValueType { get; set; }

        public byte[] Bytes { get; set; }

        public Func<object, object> Func { get; set; }

        public bool? LittleEndian { get; set; }

        /// <summary>
        /// Пересчет значения. UInt16 > int8 > int32 > UInt32
        /// </summary>
        public object GetValue()
        {
            object result;

            switch (ValueType)
            {
                case EValueType.Uint16:
                    // A one-byte field gets a zero second byte so BitConverter has the two bytes
                    // it needs. On a little-endian machine, 0x05 reads as 5.
                    result = BitConverter.ToUInt16(Bytes.Length == 1 ? new byte[2] { Bytes[0], 0 } : Bytes, 0);
                    break;

                case EValueType.String:
                    result = Encoding.Default.GetString(Bytes);
                    break;

                case EValueType.UInt:
                    var uintData = new byte[4];
                    // Copying into a zeroed four-byte buffer lets shorter fields read with zero
                    // upper bytes. For example, {0x34, 0x12} gives 0x1234 on a little-endian
                    // machine.
                    Array.Copy(Bytes, uintData, Bytes.Length);

                    result = BitConverter.ToUInt32(uintData, 0);
                    break;

                case EValueType.Int:
                    var intData = new byte[4];
                    Array.Copy(Bytes, intData, Bytes.Length);

                    result = BitConverter.ToInt32(intData, 0);
                    break;

                case EValueType.SByte:
                    result = (sbyte)Bytes[0];
                    break;

                default:
                    result = null;
                    break;
            }

            // Func runs on every result, including the null from an unrecognised ValueType.
            return Func(result);
        }

        public override string ToString()
        {
            return $"{GetValue()}";
        }
    }
}
