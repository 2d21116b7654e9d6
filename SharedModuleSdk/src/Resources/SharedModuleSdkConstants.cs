/*
 * Holds the timing values, frame sizes, delimiter bytes and fixed messages shared by the driver
 * and the transporter.
 */
namespace SharedModuleSdk.Resources
{
    public static class SharedModuleSdkConstants
    {
        /// <summary>
        /// Both values are milliseconds passed to Thread.Sleep: 10 before reading a reply and 5
        /// before each send.
        /// </summary>
        public const int ResponseSleepValue = 10;
        public const int MessageRateSleepValue = 5;

        public const int MaxRegistersOneMessage = 8;
        public const int OkMessageLength = 7;
        /// <summary>
        /// Made of 4 leading bytes (delimiter, address, command, length), 2 CRC bytes and the
        /// closing delimiter. OkMessageLength matches it because an acknowledgement has no payload.
        /// </summary>
        public const int MessageHeaderLength = 7;
        public const int SingleRegisterValueLength = 4;
        public const int NumberOfRegisterMessageLength = 2;
        public const int MessagePayloadStartIndex = 4;
        public const int SingleRegisterIdLength = 2;
        public const int IsProModeEnabledMessageResponseLength = 15;
        public const int ReadValueAttempts = 3;

        public const byte SlaveAddressBytes = 0x00;
        /// <summary>
        /// These are the HDLC flag and escape bytes; a stuffed byte is sent as 0x7D followed by the
        /// original byte XOR 0x20.
        /// </summary>
        public const byte MessageDelimiter = 0x7E;
        public const byte EscapeByte = 0x7D;

        public const int MaxMessagePayloadLength = 50;

        public static readonly byte[] OkResponseSnapshotMessage =
        {
            126, 0, 4, 0, 2, 192, 126
        };

        public static readonly byte[] IsProModeEnabledMessage =
        {
            126, 0, 21, 5, 33, 1, 0, 0, 8, 0, 0, 126
        };
        
        public static readonly byte[] ChangeModeToSimpleMessage =
        {
            126, 1, 6, 1, 0, 0, 0, 0, 126
        };

        /// <summary>
        /// These are written to the port as plain text lines rather than as framed messages.
        /// </summary>
        public static readonly string GoToDfuMessage = "\r\ngotodfu\r\n";
        public static readonly string GoToProModeMessage = "\r\ngopro\r\n";
    }
}
