/*
 * Checks the bytes MrE2ForMr15Dash30Transporter sends and how it reads replies, using
 * RecordingDriver. That driver keeps each sent frame and answers each request with the next queued
 * reply, where null means no reply. Reply builds a frame as 0x7E, 0x00, the command id, the
 * payload length, the payload, two zero bytes, then 0x7E. Float and Int give values most
 * significant byte first, the order the transporter reads them in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GeneralModuleCore.Dtos;
using LorsaLix.Dtos;
using MrE2ModuleSdk.Device;
using MrE2ModuleSdk.Device.Errors;
using MrE2ModuleSdk.Dto;
using OptoProduct.Tests.Device;
using Xunit;

namespace OptoProduct.Tests.MrE2
{
    /// <summary>
    /// The frames of the real MR-E-2 transporter, its driver replaced by one that records frames
    /// and answers from a queue.
    /// </summary>
    public class MrE2TransporterFrameTests
    {
        [Fact]
        public void InputStageIsWrittenAsTheAxisSystemIdAndReadBackByItsDescription()
        {
            var driver = new RecordingDriver();
            var transporter = new MrE2ForMr15Dash30Transporter {Driver = driver};
            // The write takes no reply from the queue. The three replies answer the three reads in
            // order, as their asserts show.
            driver.Replies.Enqueue(Reply(0x11, 0x00, 0x00, 0x00, 0x68));
            driver.Replies.Enqueue(Reply(0x11, 0x00, 0x00, 0x00, 0x98));
            driver.Replies.Enqueue(null);

            transporter.ChangeActiveInputStageSystem(EAxis.Y, EmrE2InputStageSystems.SignalGenerator);

            // Register 0x4005 (input signal stage Y) := 0x61 (signal generator Y).
            Assert.Equal(new byte[] {0x7E, 0x00, 0x10, 0x06, 0x40, 0x05, 0x00, 0x00, 0x00, 0x61, 0x00, 0x00, 0x7E}, driver.Sent[0]);
            Assert.Equal(EmrE2InputStageSystems.ArbitraryVector, transporter.ReadActiveInputStageSystem(EAxis.X));
            // A read frame is command 0x11 and length 2, then the two register bytes. The X axis
            // reads register 0x4000.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x11, 0x02, 0x40, 0x00, 0x00, 0x00, 0x7E}, driver.Sent[1]);
            // 0x98 is the offset-and-scale system, no input stage; no reply at all is unknown too.
            Assert.Equal(EmrE2InputStageSystems.Unknown, transporter.ReadActiveInputStageSystem(EAxis.X));
            Assert.Equal(EmrE2InputStageSystems.Unknown, transporter.ReadActiveInputStageSystem(EAxis.X));
        }

        [Fact]
        public void SignalGeneratorIsReadInOneFrameEachValueDecodedAsItsRegisterTypeAndAWrongCountGivesNothing()
        {
            var driver = new RecordingDriver();
            var transporter = new MrE2ForMr15Dash30Transporter {Driver = driver};
            var values = new[] {Float(1.5f), Float(100f), Float(-0.25f), Float((float) (Math.PI / 2)), Int(2), Int(1)};
            // The first reply has a count of 6 and six values. The second claims 5 while still
            // carrying six, and that read gives null.
            driver.Replies.Enqueue(Reply(0x13, new byte[] {0x00, 0x06}.Concat(values.SelectMany(value => value)).ToArray()));
            driver.Replies.Enqueue(Reply(0x13, new byte[] {0x00, 0x05}.Concat(values.SelectMany(value => value)).ToArray()));

            var signalGenerator = transporter.ReadInputSignalSignalGenerator(EAxis.X);

            // GetMultipleValues: the count, then amplitude, frequency, offset, phase, shape, run.
            Assert.Equal(new byte[] {0x7E, 0x00, 0x13, 0x0E, 0x00, 0x06, 0x60, 0x04, 0x60, 0x03, 0x60, 0x05, 0x60, 0x06, 0x60, 0x02, 0x60, 0x01, 0x00, 0x00, 0x7E},
                driver.Sent[0]);
            // The 4 header and 3 trailer bytes make the 7, then come the 2-byte count and six
            // 4-byte values: 33 bytes expected.
            Assert.Equal(7 + 2 + 6 * 4, driver.ResponseLengths[0]);
            Assert.Equal(1.5f, signalGenerator.Amplitude);
            Assert.Equal(100f, signalGenerator.Frequency);
            Assert.Equal(-0.25f, signalGenerator.Offset);
            // π/2 radians is read back as 90 degrees, checked to 3 decimal places.
            Assert.Equal(90f, signalGenerator.PhaseDelay, 3);
            Assert.Equal(2, signalGenerator.Shape);
            // The run value 1 reads as true.
            Assert.True(signalGenerator.WaveformRun);
            Assert.Null(transporter.ReadInputSignalSignalGenerator(EAxis.X));
        }

        [Fact]
        public void ArbitraryVectorSampleFrequencyKeepsItsFraction()
        {
            var driver = new RecordingDriver();
            var transporter = new MrE2ForMr15Dash30Transporter {Driver = driver};
            // The 2.5 must come back without being rounded to a whole number.
            driver.Replies.Enqueue(Reply(0x11, Float(2.5f)));

            Assert.Equal(2.5f, transporter.ReadInputSignalArbitraryVectorSampleFrequency(EAxis.X));
        }

        [Fact]
        public void ErrorFlagsGiveTheStatesWhoseBitIsSetAndNoReplyGivesDeviceNotResponding()
        {
            var driver = new RecordingDriver();
            var transporter = new MrE2ForMr15Dash30Transporter {Driver = driver};
            driver.Replies.Enqueue(Reply(0x11, 0x00, 0x00, 0x01, 0x02));
            driver.Replies.Enqueue(null);

            // Bit 0x0100 (the board was disconnected) and bit 0x0002 (the proxy is overheated).
            Assert.Equal(new[] {typeof(DeviceWasDisconnected), typeof(ProxyIsOverheated)},
                transporter.GetDeviceErrorStates().Select(state => state.GetType()));
            Assert.Equal(EDeviceErrorType.DeviceNotResponding, Assert.Single(transporter.GetDeviceErrorStates()).ErrorType);
        }

        private static byte[] Float(float value)
        {
            // BitConverter gives the machine's byte order, which is little-endian on common
            // machines. Reversing puts the most significant byte first.
            var bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        private static byte[] Int(int value)
        {
            var bytes = BitConverter.GetBytes(value);
            Array.Reverse(bytes);
            return bytes;
        }

        private static byte[] Reply(byte commandId, params byte[] payload)
        {
            // The length byte counts only the payload.
            return new byte[] {0x7E, 0x00, commandId, (byte) payload.Length}.Concat(payload).Concat(new byte[] {0x00, 0x00, 0x7E}).ToArray();
        }

        /// <summary>
        /// Adds only the MR-E-2 driver interface to the recording driver, so the transporter
        /// accepts it as its Driver.
        /// </summary>
        private class RecordingDriver : RecordingZendalinDriver, IMrE2ForMr15Dash30DeviceDriver
        {
        }
    }
}
