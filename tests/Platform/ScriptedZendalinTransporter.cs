using EvmeVo.Device.Zendalin;
using LorsaLix.Device;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// A Zendalin board that answers with the given firmware id and serial number.
    /// </summary>
    public class ScriptedZendalinTransporter : IInitializationZendalinTransporter
    {
        /// <summary>
        /// Both values are returned exactly as given, including a serial number of NUL characters.
        /// </summary>
        private readonly int _firmwareId;
        private readonly string _serialNumber;

        public ScriptedZendalinTransporter(int firmwareId, string serialNumber)
        {
            _firmwareId = firmwareId;
            _serialNumber = serialNumber;
        }

        public bool Connected { get; private set; }

        /// <summary>
        /// The port is ignored and connecting always succeeds. Connected lets a test see whether
        /// the board was closed again.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            return Connected = true;
        }

        public void Disconnect()
        {
            Connected = false;
        }

        public bool IsConnected()
        {
            return Connected;
        }

        public bool Reconnect()
        {
            return Connected = true;
        }

        public string GetElectronicSerialNumber()
        {
            return _serialNumber;
        }

        /// <summary>
        /// Both mode changes always report success, so only the firmware id and serial number steer
        /// identification.
        /// </summary>
        public bool ChangeModeToPro()
        {
            return true;
        }

        public bool ChangeModeToSimple()
        {
            return true;
        }

        public int GetBoardFirmwareId()
        {
            return _firmwareId;
        }
    }
}
