/*
 * Checks HDLC byte stuffing in both directions on one framed message, including the escape count
 * unstuffing reports, and checks both CCITT CRCs against their check values for the ASCII string
 * "123456789".
 */
using GeneralModuleCore.Services;
using SharedModuleSdk.Services;
using System.Text;
using Xunit;

namespace OptoProduct.Tests.Device
{
    public class HdlcAndCrcTests
    {
        [Fact]
        public void StuffingEscapesInnerDelimitersAndEscapesAndUnstuffingRestoresThem()
        {
            var service = new HdlcByteStuffingService();
            var frame = new byte[] {0x7E, 0x00, 0x14, 0x03, 0x7E, 0x21, 0x7D, 0x00, 0x00, 0x7E};

            var stuffed = service.HdlcByteStuffing(frame);
            var unstuffed = service.HdlcByteUnstuffing(stuffed, out var escapes);

            // Only the inner 0x7E and 0x7D are escaped, each as 0x7D then the byte XOR 0x20 (0x5E,
            // 0x5D), while the framing 0x7E at both ends stays as is, so 10 bytes become 12 and
            // unstuffing counts 2 escapes.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x14, 0x03, 0x7D, 0x5E, 0x21, 0x7D, 0x5D, 0x00, 0x00, 0x7E}, stuffed);
            Assert.Equal(2, escapes);
            Assert.Equal(frame, unstuffed);
        }

        [Fact]
        public void CrcCcittMatchesTheStandardCheckValues()
        {
            var check = Encoding.ASCII.GetBytes("123456789");
            var crc = new CrcCcittManager();

            Assert.Equal(0xF4, crc.CrcCcitt8Bit(check));
            Assert.Equal(0x29B1, crc.CrcCcitt16Bit(check));
        }
    }
}
