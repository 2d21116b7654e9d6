/*
 * Tests fill Replies, hand this driver to a transporter, run a transporter call and then compare
 * Sent and ResponseLengths with the frames and lengths that call should have used.
 */
using System.Collections.Generic;
using GeneralModuleCore.Device.Zendalin;

namespace OptoProduct.Tests.Device
{
    /// <summary>
    /// A Zendalin driver without a port: records the frames a transporter hands to it and answers
    /// reads from a queue.
    /// </summary>
    public class RecordingZendalinDriver : IZendalinDeviceDriver
    {
        public readonly List<byte[]> Sent = new List<byte[]>();
        /// <summary>
        /// Filled only by SendMessageWithResponseLocked, so its entries line up with the response
        /// calls, not with every entry of Sent.
        /// </summary>
        public readonly List<int> ResponseLengths = new List<int>();
        /// <summary>
        /// Needs one queued reply for each response call; an empty queue makes Dequeue throw
        /// InvalidOperationException.
        /// </summary>
        public readonly Queue<byte[]> Replies = new Queue<byte[]>();

        public bool SendMessageNoResponseLocked(byte[] message)
        {
            Sent.Add(message);
            return true;
        }

        public byte[] SendMessageWithResponseLocked(byte[] message, int responseLength)
        {
            Sent.Add(message);
            ResponseLengths.Add(responseLength);
            return Replies.Dequeue();
        }

        /// <summary>
        /// The connection and mode calls do nothing and always report success, so a transporter
        /// sees a connected device without any port.
        /// </summary>
        public bool ConnectLocked(string portName) => true;
        public void DisconnectLocked() { }
        public bool IsConnectedLocked() => true;
        public bool ReconnectLocked() => true;
        public bool ChangeModeToProLocked() => true;
        public bool ChangeModeToSimpleLocked() => true;
        public bool GoToDfuModeLocked() => true;
    }
}
