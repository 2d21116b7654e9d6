/*
 * Opens a Zendalin port, reads the serial number and firmware id while the board is in pro mode,
 * then returns it to simple mode. A successful run stores the result as ElectronicsType, and
 * Disconnect clears it.
 */
using System.Collections.Generic;
using EvmeVo.Device.Zendalin;
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo.Device.Zendalin
{
    /// <summary>
    /// Identifies a Zendalin unit from its board firmware id. Any id missing from the table is
    /// treated as unsupported.
    /// </summary>
    public class InitializationZendalinController : IInitializationZendalinDeviceController
    {
        /// <summary>
        /// Set by Unity property injection before any member is used.
        /// </summary>
        [Dependency]
        public IInitializationZendalinTransporter InitializationZendalinTransporter { private get; set; }

        public ElectronicProperties ElectronicsType { get; private set; }

        /// <summary>
        /// A lookup table from firmware id to type name. Two ids map to the same "ICC-4c/PWM" name,
        /// and each key can appear only once.
        /// </summary>
        private static readonly Dictionary<int, string> ZendalinElectronicTypeList =
            new Dictionary<int, string>
            {
                {13816100, "MR-E-2"},
                {14352500, "ICC-4c/PWM" },
                {0, "ICC-4c/PWM" },
                {14099700, "XPR-Driver"},
            };

        public bool Connect(IDevicePort port)
        {
            if(!InitializationZendalinTransporter.Connect(port)) return false;
            // Simple mode is restored before either failure check, so a failed Connect also leaves
            // the board in simple mode. The mode-switch return values do not affect the result.
            InitializationZendalinTransporter.ChangeModeToPro();
            var serialNumber = InitializationZendalinTransporter.GetElectronicSerialNumber();
            var firmwareId = InitializationZendalinTransporter.GetBoardFirmwareId();
            InitializationZendalinTransporter.ChangeModeToSimple();

            // Only a null serial fails here. An empty serial string passes on to the firmware
            // lookup.
            if (serialNumber == null)
            {
                InitializationZendalinTransporter.Disconnect();
                return false;
            }

            // An unknown firmware id closes the port again before failing, as a missing serial
            // number does.
            if (ZendalinElectronicTypeList.ContainsKey(firmwareId))
            {
                var electronicType = new ElectronicType(ZendalinElectronicTypeList[firmwareId]);
                // For example, id 13816100 with serial "ABCD1234" gives type MR-E-2 and serial
                // "ABCD1234". A serial of eight NUL characters is stored as "NoSerialNumber"
                // instead.
                ElectronicsType = new ElectronicProperties(electronicType, serialNumber == "\u0000\u0000\u0000\u0000\u0000\u0000\u0000\u0000" ? "NoSerialNumber" : serialNumber);
            }
            else
            {
                InitializationZendalinTransporter.Disconnect();
                return false;
            }

            return true;
        }

        public void Disconnect()
        {
            InitializationZendalinTransporter.Disconnect();
            // Clearing this means ElectronicsType stays null until the next successful Connect,
            // including after an IsSupportedController probe.
            ElectronicsType = null;
        }

        public bool IsConnected()
        {
            return InitializationZendalinTransporter.IsConnected();
        }

        public bool Reconnect()
        {
            return InitializationZendalinTransporter.Reconnect();
        }
    }
}
