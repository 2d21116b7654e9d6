/*
 * Wraps each device operation in a public method that takes one shared lock and then calls the
 * protected abstract implementation, so calls from several threads on one driver run one at a
 * time. Implementations call one another directly, without the wrappers, because the outer call
 * already holds the lock.
 */
using LorsaLix.Device;

namespace SharedModuleSdk.Device
{
    public abstract class AbstractLockDriver : IDeviceDriver
    {
        /// <summary>
        /// There is one lock per driver instance, so drivers on different ports do not block each
        /// other.
        /// </summary>
        private readonly object _driverLock = new object();

        protected abstract bool GoToDfuMode();
        protected abstract bool Connect(string portName);
        protected abstract bool SendMessageNoResponse(byte[] message);
        protected abstract byte[] SendMessageWithResponse(byte[] message, int responseLength);
        protected abstract void Disconnect();
        protected abstract bool IsConnected();
        protected abstract bool Reconnect();
        protected abstract bool ChangeModeToPro();
        protected abstract bool ChangeModeToSimple();

        /// <summary>
        /// A send holds the lock through its sleeps, writes and reads, so other callers wait for
        /// the whole exchange to finish.
        /// </summary>
        public bool SendMessageNoResponseLocked(byte[] message)
        {
            lock (_driverLock)
                return SendMessageNoResponse(message);
        }

        public byte[] SendMessageWithResponseLocked(byte[] message, int responseLength)
        {
            lock (_driverLock)
                return SendMessageWithResponse(message, responseLength);
        }

        public bool ConnectLocked(string portName)
        {
            lock (_driverLock)
                return Connect(portName);
        }

        public void DisconnectLocked()
        {
            lock (_driverLock)
                Disconnect();
        }

        public bool IsConnectedLocked()
        {
            lock (_driverLock)
                return IsConnected();
        }

        public bool ReconnectLocked()
        {
            lock (_driverLock)
                return Reconnect();
        }

        public bool ChangeModeToProLocked()
        {
            lock (_driverLock)
                return ChangeModeToPro();
        }

        public bool ChangeModeToSimpleLocked()
        {
            lock (_driverLock)
                return ChangeModeToSimple();
        }

        public bool GoToDfuModeLocked()
        {
            lock (_driverLock)
                return GoToDfuMode();
        }
    }
}
