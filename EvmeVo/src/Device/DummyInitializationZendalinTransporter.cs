/*
 * Mimics a device transporter without touching any port: every connect, reconnect and mode change
 * reports success, and the firmware id is fixed at a value the controller's table maps to
 * "MR-E-2". Each serial-number request draws a fresh value from one static generator shared by all
 * instances.
 */
using LorsaLix.Device;
using System;

namespace EvmeVo.Device
{
    public class DummyInitializationZendalinTransporter : IInitializationZendalinTransporter
    {
        static Random _randomGenerator = new Random();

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
            return 0x00D2D124;
        }

        public bool Connect(IDevicePort port)
        {
            return true;
        }

        public void Disconnect()
        {

        }

        public bool IsConnected()
        {
            return true;
        }

        public bool Reconnect()
        {
            return true;
        }

        public string GetElectronicSerialNumber()
        {
            return GetSerialNumber();
        }

        protected string GetSerialNumber()
        {
            // Next(1000, 9999) yields 1000 to 9998, so serials are four letters plus four digits,
            // such as "QFKB4721".
            return GetRandomPrefix() + _randomGenerator.Next(1000, 9999);
        }

        protected static string GetRandomPrefix()
        {
            string prefix = "";
            for (int i = 0; i < 4; ++i)
            {
                // Next(0, 25) yields 0 to 24, and adding 65 maps that onto the characters 'A' (0)
                // to 'Y' (24).
                int randomNumber = _randomGenerator.Next(0, 25);
                prefix += (char)(randomNumber + 65);
            }
            return prefix;
        }
    }
}
