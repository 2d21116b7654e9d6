/*
 * Contract for adding HDLC byte stuffing to frames and removing it.
 */
namespace SharedModuleSdk.Services
{
    public interface IHdlcByteStuffingService
    {
        byte[] HdlcByteStuffing(byte[] message);
        byte[] HdlcByteUnstuffing(byte[] message, out int specialCharacters);
    }
}
