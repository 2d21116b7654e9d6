/*
 * Contract for HDLC byte stuffing and unstuffing; unstuffing also returns a count through its out
 * parameter.
 */
using System;

namespace GeneralModuleCore.Services
{
	public interface IHdlcByteStuffingService
    {
        Byte[] HdlcByteStuffing(Byte[] message);
        Byte[] HdlcByteUnstuffing(Byte[] message, out int specialCharacters);
    }
}
