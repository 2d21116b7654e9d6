using System;
using System.Collections.Generic;
using GeneralModuleCore.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Xunit;

namespace OptoProduct.Tests.Device
{
    /// <summary>
    /// The frames of the Zendalin base transporter: 0x7E, address 0, command id, payload length,
    /// payload (16-bit register ids and 32-bit values, big-endian), two CRC bytes, 0x7E.
    /// </summary>
    public class ZendalinTransporterFrameTests
    {
        [Fact]
        public void RegisterReadIsOneGetValueFrameAndTheValueComesFromByteFour()
        {
            var transporter = new BoardTransporter();
            transporter.Driver.Replies.Enqueue(new byte[] {0x7E, 0x00, 0x11, 0x04, 0x00, 0xD2, 0xD1, 0x24, 0x00, 0x00, 0x7E});

            var firmwareId = transporter.GetBoardFirmwareId();

            Assert.Equal(new byte[] {0x7E, 0x00, 0x11, 0x02, 0x10, 0x00, 0x00, 0x00, 0x7E}, transporter.Driver.Sent[0]);
            Assert.Equal(11, transporter.Driver.ResponseLengths[0]);
            Assert.Equal(0x00D2D124, firmwareId);
        }

        [Fact]
        public void ErrorFlagsGiveTheStatesWhoseBitIsSetAndNoReplyGivesDeviceNotResponding()
        {
            var transporter = new BoardTransporter();
            transporter.Driver.Replies.Enqueue(new byte[] {0x7E, 0x00, 0x11, 0x04, 0x00, 0x00, 0x00, 0x05, 0x00, 0x00, 0x7E});
            transporter.Driver.Replies.Enqueue(null);

            Assert.Equal(new[] {1, 4}, Array.ConvertAll(transporter.GetDeviceErrorStates(), state => state.Code));
            Assert.Equal(EDeviceErrorType.DeviceNotResponding, Assert.Single(transporter.GetDeviceErrorStates()).ErrorType);
        }

        [Fact]
        public void VectorPointsGoTenToAFrameBehindTheFirstChannelsBlock()
        {
            var transporter = new BoardTransporter();
            var points = new List<float>();
            for (var i = 0; i < 12; i++)
                points.Add(i);

            transporter.Upload(1, points);

            Assert.Equal(2, transporter.Driver.Sent.Count);
            // SetVector of the VPM (0x2600) at byte 12 * 4 with 10 points, then at 22 * 4 with 2.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x14, 45, 0x26, 0x00, 0x00, 48, 40}, transporter.Driver.Sent[0][..9]);
            Assert.Equal(new byte[] {0x26, 0x00, 0x00, 88, 8, 0x41, 0x20, 0x00, 0x00}, transporter.Driver.Sent[1][4..13]);
        }

        private class ErrorState : IDeviceErrorState
        {
            public ErrorState(int code)
            {
                Code = code;
            }

            public EDeviceErrorType ErrorType => EDeviceErrorType.Error;
            public int Code { get; }
        }

        private class BoardTransporter : AbstractZendalinSpecificDeviceTransporter<RecordingZendalinDriver, RecordingZendalinDriver>
        {
            public override IEnumerable<IDeviceErrorState> SpecificDeviceErrorList =>
                new IDeviceErrorState[] {new ErrorState(1), new ErrorState(2), new ErrorState(4)};

            protected override int GetStartIndex(int numberOfPoints, int channel) => channel == 0 ? 0 : numberOfPoints * 4;

            public void Upload(int channel, IList<float> points)
            {
                for (var sent = 0; sent < points.Count; sent += 10)
                    SetPointsInSingleMessage(channel, points, 0, GetCurrentNumberOfPoints(points.Count, sent), sent, points.Count);
            }
        }
    }
}
