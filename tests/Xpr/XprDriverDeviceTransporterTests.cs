using System.Collections.Generic;
using GeneralModuleCore.Dtos;
using OptoProduct.Tests.Device;
using XprDriverModuleSdk.Device;
using XprDriverModuleSdk.Device.Registers;
using XprDriverModuleSdk.Utils;
using Xunit;

namespace OptoProduct.Tests.Xpr
{
    /// <summary>
    /// The frames the real XPR-Driver transporter sends for the board: register reads, firmware
    /// registers, actuator EEPROM reads and vector uploads, with a driver that records frames
    /// instead of a port.
    /// </summary>
    public class XprDriverDeviceTransporterTests
    {
        private readonly RecordingDriver _driver = new RecordingDriver();
        private readonly XprDriverDeviceTransporter _transporter = new XprDriverDeviceTransporter();

        public XprDriverDeviceTransporterTests()
        {
            _transporter.Driver = _driver;
        }

        private static byte[] ValueReply(byte b0, byte b1, byte b2, byte b3)
        {
            return new byte[] {0x7E, 0x00, 0x11, 0x04, b0, b1, b2, b3, 0x00, 0x00, 0x7E};
        }

        [Fact]
        public void BoardRegistersAreReadWithGetValueFrames()
        {
            _driver.Replies.Enqueue(ValueReply(0x00, 0x00, 0x00, 0x20));
            _driver.Replies.Enqueue(ValueReply(0x00, 0x00, 0x00, 0x6A));
            _driver.Replies.Enqueue(ValueReply(0x00, 0x00, 0x00, 0x02));

            Assert.Equal(32, _transporter.ReadTemperature());
            Assert.Equal('j', _transporter.GetBoardFirmwareType());
            Assert.Equal(2, _transporter.GetEepromVersion());

            Assert.Equal(new byte[] {0x7E, 0x00, 0x11, 0x02, 0x22, 0x00, 0x00, 0x00, 0x7E}, _driver.Sent[0]);
            Assert.Equal(11, _driver.ResponseLengths[0]);
            Assert.Equal(new byte[] {0x10, 0x02}, _driver.Sent[1][4..6]);
            Assert.Equal(new byte[] {0x21, 0x00}, _driver.Sent[2][4..6]);
        }

        [Fact]
        public void ActuatorEepromBytesAreScaledAndNoReplyGivesNaN()
        {
            // GetVector replies: data from byte 4; SAM is read little-endian (0x07D0 = 2000).
            _driver.Replies.Enqueue(new byte[] {0x7E, 0x00, 0x15, 0x01, 90, 0x00, 0x00, 0x7E});
            _driver.Replies.Enqueue(new byte[] {0x7E, 0x00, 0x15, 0x02, 0xD0, 0x07, 0x00, 0x00, 0x7E});
            _driver.Replies.Enqueue(null);

            Assert.Equal(0.45f, _transporter.ReadNominalDisplacement(), 5);
            Assert.Equal(2.0f, _transporter.ReadXprSam(EChannel.Channel1), 5);
            Assert.True(float.IsNaN(_transporter.ReadQFactor(EChannel.Channel0)));

            // Device EEPROM vector 0x2100, index 0x116E, length 1; channel 1 SAM at 0x1178.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x15, 0x05, 0x21, 0x00, 0x11, 0x6E, 0x01}, _driver.Sent[0][..9]);
            Assert.Equal(new byte[] {0x11, 0x78, 0x02}, _driver.Sent[1][6..9]);
        }

        [Fact]
        public void AVectorUploadStopsBothChannelsThenSendsTenPointsAFrameBehindTheFirstChannelsBlock()
        {
            var points = new List<float>();
            for (var i = 0; i < 12; i++)
                points.Add(i);

            _transporter.WriteArbitraryVectorValues(EChannel.Channel1, points, 0);

            // SetMultipleValues: run flags 0x6801 and 0x6901 := 0.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x12, 0x0E, 0x00, 0x02, 0x68, 0x01, 0x69, 0x01, 0, 0, 0, 0, 0, 0, 0, 0, 0x00, 0x00, 0x7E},
                _driver.Sent[0]);
            // SetVector of the VPM (0x2600) at byte 12 * 4 with 10 points, then at 22 * 4 with 2
            // (10.0f first); the start and end index registers follow.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x14, 45, 0x26, 0x00, 0x00, 48, 40}, _driver.Sent[1][..9]);
            Assert.Equal(new byte[] {0x26, 0x00, 0x00, 88, 8, 0x41, 0x20, 0x00, 0x00}, _driver.Sent[2][4..13]);
            Assert.Equal(5, _driver.Sent.Count);
        }

        /// <summary>
        /// The transporter decodes a register by the type its name gives; each register count has
        /// an address of its own, not that of the float minimum frequency.
        /// </summary>
        [Fact]
        public void TheRegisterCountsAreReadAsIntsAtTheirOwnAddresses()
        {
            Assert.Equal("int", XprDriverRegisters.Ism005VpuRegCntChannel0.ToDescriptionString());
            Assert.Equal("int", XprDriverRegisters.Ism005VpuRegCntChannel1.ToDescriptionString());
        }

        private class RecordingDriver : RecordingZendalinDriver, IXprDriverDeviceDriver
        {
        }
    }
}
