/*
 * Runs the transporter on a fake driver that answers each command with a reply set by the test. It
 * checks that an error reply, a reply in an unexpected form and no reply each give an
 * InvalidDataException whose message quotes both the command and the reply.
 */
using System.Collections.Generic;
using System.IO;
using GardasoftDriverModuleSdk.Device;
using Xunit;

namespace OptoProduct.Tests.Gardasoft
{
    /// <summary>
    /// The real Gardasoft-Driver transporter on a driver that gives the controller's replies.
    /// </summary>
    public class GardasoftDriverDeviceTransporterTests
    {
        [Fact]
        public void AReplyTheTransporterDoesNotExpectThrowsNamingTheCommand()
        {
            var driver = new ReplyingDriver
            {
                Replies = {["TM"] = "Err 3", ["ER0,8"] = "0602000000", ["LT"] = null}
            };
            // Setting Driver is enough here, because the fake's connection calls all report
            // success.
            var transporter = new GardasoftDriverDeviceTransporter {Driver = driver};

            Assert.Equal("The Gardasoft-Driver answered \"TM\" with \"Err 3\".",
                Assert.Throws<InvalidDataException>(() => transporter.ReadTemperature()).Message);
            Assert.Equal("The Gardasoft-Driver answered \"ER0,8\" with \"0602000000\".",
                Assert.Throws<InvalidDataException>(() => transporter.GetEepromBytes(0, 8)).Message);
            Assert.Equal("The Gardasoft-Driver answered \"LT\" with nothing.",
                Assert.Throws<InvalidDataException>(() => transporter.GetLensType()).Message);
        }

        /// <summary>
        /// Answers each command with the reply given for it; null stands for a controller that
        /// does not answer.
        /// </summary>
        private class ReplyingDriver : IGardasoftDriverDeviceDriver
        {
            public Dictionary<string, string> Replies { get; } = new Dictionary<string, string>();

            /// <summary>
            /// A command without an entry throws KeyNotFoundException from the dictionary, so every
            /// command a transporter call sends must be listed in Replies.
            /// </summary>
            public string SendCommandWithResponseLocked(string command) => Replies[command];

            /// <summary>
            /// Commands without a response are dropped, and every connection call reports success
            /// without any port or host.
            /// </summary>
            public void SendCommandWithNoResponseLocked(string command)
            {
            }

            public bool ConnectLocked(string portName) => true;

            public bool ConnectLocked(string host, int port) => true;

            public void DisconnectLocked()
            {
            }

            public bool IsConnectedLocked() => true;

            public bool ReconnectLocked() => true;
        }
    }
}
