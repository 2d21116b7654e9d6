/*
 * Adds HDLC-style byte stuffing to outgoing frames and removes it from replies. Stuffing replaces
 * each interior flag or escape byte with the escape byte followed by the original XOR 0x20,
 * leaving the first and last bytes as delimiters. Unstuffing reverses this and reports how many
 * escape pairs it removed, so the caller can read that many more bytes. Each insertion or deletion
 * builds a new array.
 */
using System;

namespace SharedModuleSdk.Services
{
    public class HdlcByteStuffingService : IHdlcByteStuffingService
    {
        public byte[] HdlcByteStuffing(byte[] message)
        {
            var indexOfDelimiter = Array.IndexOf(message, Resources.SharedModuleSdkConstants.MessageDelimiter);

            indexOfDelimiter = IndexOfDelimiterAfterFirst(message, indexOfDelimiter);

            // The leading delimiter is skipped, so only a 0x7E past index 0 counts. The frame is
            // returned unchanged when it has no escape byte and its only other delimiter, if any,
            // is the last byte.
            if (Array.IndexOf(message, Resources.SharedModuleSdkConstants.EscapeByte) == -1
                && (indexOfDelimiter == -1 || indexOfDelimiter == message.Length - 1))
                return message;

            // This starts as the input array, but InsertHdlcStuffing returns new arrays, so the
            // input itself is never changed.
            var stuffedMessage = message;

            var length = message.Length;
            // length grows with each insertion, so the loop still stops before the closing
            // delimiter. The inserted XOR byte (0x5D or 0x5E) is not special and is passed over.
            // For example, 7E 01 7D 05 7E becomes 7E 01 7D 5D 05 7E.
            for (var i = 1; i < length - 1; ++i)
            {
                if (stuffedMessage[i] != Resources.SharedModuleSdkConstants.EscapeByte
                    && stuffedMessage[i] != Resources.SharedModuleSdkConstants.MessageDelimiter) continue;
                stuffedMessage = InsertHdlcStuffing(stuffedMessage, i);
                ++length;
            }

            return stuffedMessage;
        }

        /// <summary>
        /// When the first delimiter is at index 0, searches the rest of the frame and returns the
        /// next delimiter's index in message, or -1 if there is none.
        /// </summary>
        private static int IndexOfDelimiterAfterFirst(byte[] message, int indexOfDelimiter)
        {
            if (indexOfDelimiter == 0)
            {
                var delimiterChecker = new byte[message.Length - 1];
                Array.Copy(message, 1, delimiterChecker, 0, delimiterChecker.Length);
                indexOfDelimiter = Array.IndexOf(delimiterChecker, Resources.SharedModuleSdkConstants.MessageDelimiter);
                // The copy starts at byte 1, so a found index is one less than in message.
                if (indexOfDelimiter != -1)
                    indexOfDelimiter++;
            }

            return indexOfDelimiter;
        }

        private byte[] InsertHdlcStuffing(byte[] message, int index)
        {
            var byteStuffedMessage = new byte[message.Length + 1];

            Array.Copy(message, 0, byteStuffedMessage, 0, index);
            Array.Copy(message, index, byteStuffedMessage, index + 1, message.Length - index);

            byteStuffedMessage[index] = Resources.SharedModuleSdkConstants.EscapeByte;
            byteStuffedMessage[index + 1] = (byte) (message[index] ^ 32);

            return byteStuffedMessage;
        }

        /// <summary>
        /// Returns the input array itself when it contains no escape byte, and only interior
        /// positions are scanned. Each escape pair collapses to one byte, so 7E 01 7D 5D 05 7E
        /// becomes 7E 01 7D 05 7E with specialCharacters set to 1.
        /// </summary>
        public byte[] HdlcByteUnstuffing(byte[] message, out int specialCharacters)
        {
            specialCharacters = 0;

            if (Array.IndexOf(message, Resources.SharedModuleSdkConstants.EscapeByte) == -1)
                return message;

            var unstuffedMessage = message;

            var length = message.Length;
            for (var i = 1; i < length - 1; ++i)
            {
                if (unstuffedMessage[i] != Resources.SharedModuleSdkConstants.EscapeByte) continue;
                unstuffedMessage = DeleteHdlcStuffing(unstuffedMessage, i);
                ++specialCharacters;
                --length;
            }

            return unstuffedMessage;
        }

        /// <summary>
        /// Drops the escape byte at index and writes the following byte, XORed back with 0x20, in
        /// its place.
        /// </summary>
        private byte[] DeleteHdlcStuffing(byte[] message, int index)
        {
            var unstuffedMessage = new byte[message.Length - 1];

            Array.Copy(message, 0, unstuffedMessage, 0, index);
            Array.Copy(message, index + 1, unstuffedMessage, index, message.Length - index - 1);

            unstuffedMessage[index] = (byte) (message[index + 1] ^ 32);

            return unstuffedMessage;
        }
    }
}
