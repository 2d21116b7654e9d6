/*
 * Contract to check a message's CRC and to compute CRC bytes for a message.
 */
using System;

namespace GeneralModuleCore.Services
{
    public interface IMessageCrcManager
    {
        bool IsMessageCrcValid(Byte[] message);
        Byte[] CalculateMessageCrc(Byte[] message);
    }
}
