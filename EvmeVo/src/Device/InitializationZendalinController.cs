/*
 * Identifies the attached electronics through the injected transporter. Connect opens the port,
 * switches to pro mode to read the serial number and board firmware id, and then returns to simple
 * mode. It maps the firmware id through a fixed table to build ElectronicsType, and on any failure
 * after the port opens it disconnects. Disconnect closes the transporter and clears
 * ElectronicsType.
 */
using LorsaLix.Device;
using System.Collections.Generic;
using Unity.Attributes;
using LorsaLix.Dtos;

namespace EvmeVo.Device
{
    public class InitializationZendalinController : IInitializationZendalinDeviceController
    {
        /// <summary>
        /// Keys are firmware ids as returned by GetBoardFirmwareId; values become the
        /// ElectronicType name.
        /// </summary>
        public static readonly Dictionary<int, string> ZendalinElectronicTypeList = new Dictionary<int, string>()
        {
            {0x00D2D124, "MR-E-2" },
            {0x00D724F4, "XPR-Driver" }
        };

        /// <summary>
        /// Set by the Unity container through property injection; every method dereferences it, so
        /// it must be set before any call.
        /// </summary>
        [Dependency]
        public IInitializationZendalinTransporter InitializationZendalinTransporter { private get; set; }

        public ElectronicProperties ElectronicsType { get; private set; }

        public bool Connect(IDevicePort port)
        {
            if (!InitializationZendalinTransporter.Connect(port))
            {
                return false; // failed to open port
            }

            // Both reads happen between the two mode switches, and the switch results do not
            // affect what Connect returns.
            InitializationZendalinTransporter.ChangeModeToPro();
            string serialNumber = InitializationZendalinTransporter.GetElectronicSerialNumber();
            int boardFirmwareId = InitializationZendalinTransporter.GetBoardFirmwareId();
            InitializationZendalinTransporter.ChangeModeToSimple();

            // This check runs only after the switch back to simple mode, so a failed read still
            // leaves the device in simple mode before the port is closed.
            if (serialNumber == null)
            {
                InitializationZendalinTransporter.Disconnect();
                return false;
            }
           
            // For example, id 0x00D2D124 yields ElectronicType "MR-E-2" paired with the serial
            // just read.
            if (ZendalinElectronicTypeList.ContainsKey(boardFirmwareId))
            {
                ElectronicsType = new ElectronicProperties(new ElectronicType(ZendalinElectronicTypeList[boardFirmwareId]), serialNumber);
            }
            else
            {
                // An unknown firmware id closes the port again before failing; ElectronicsType
                // keeps its earlier value.
                InitializationZendalinTransporter.Disconnect();
                return false;
            }

            return true;
        }

        public void Disconnect()
        {
            InitializationZendalinTransporter.Disconnect();
            // Cleared so a later read cannot show properties from the previous connection.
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
