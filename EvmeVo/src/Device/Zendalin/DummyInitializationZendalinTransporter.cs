using System;
using EvmeVo.KnowledgeBase;
using LorsaLix.Device;

namespace EvmeVo.Device.Zendalin
{
    /// <summary>
    /// Simulated Zendalin transporter. A board answers on the Zendalin PID only, so an FTDI or
    /// CP2102 port is left to the simulated Gardasoft unit; everything else succeeds, and the
    /// firmware id maps to "MR-E-2".
    /// </summary>
    public class DummyInitializationZendalinTransporter : IInitializationZendalinTransporter
    {
        private static Random _randomGenerator = new Random();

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
            return 13816100;
        }

        public bool Connect(IDevicePort port)
        {
            return port.Pid == EvmeVoConstants.ZendalinPid;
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
            // Four letters plus a number from 1000 to 9998, since the upper bound of Next is
            // exclusive, for example "QHBA4821".
            return GetRandomPrefix() + _randomGenerator.Next(1000, 9999);
        }

        protected static string GetRandomPrefix()
        {
            var prefix = "";
            for (var i = 0; i < 4; ++i)
            {
                // Next(0, 25) gives 0 to 24, so the letters run from 'A' to 'Y' and 'Z' never
                // appears.
                var asciiCode = _randomGenerator.Next(0, 25);
                prefix += ((char)(asciiCode + 65)).ToString();
            }

            return prefix;
        }
    }
}
