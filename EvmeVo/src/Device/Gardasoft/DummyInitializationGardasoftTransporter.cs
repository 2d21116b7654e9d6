/*
 * Simulates a Gardasoft transporter for development runs. Connect and Reconnect ignore the port
 * and always succeed, and the serial number and firmware version are fixed strings. Because the
 * firmware version is never null, InitializationGardasoftController.Connect always gets through
 * its check.
 */
using log4net;
using LorsaLix.Device;

namespace EvmeVo.Device.Gardasoft
{
    public class DummyInitializationGardasoftTransporter : IInitializationGardasoftTransporter
    {
        private bool _connected;

        public bool Connect(IDevicePort port)
        {
            return _connected = true;
        }

        public void Disconnect()
        {
            _connected = false;
        }

        public bool IsConnected()
        {
            return _connected;
        }

        public bool Reconnect()
        {
            return _connected = true;
        }
        
        public string GetElectronicSerialNumber()
        {
            return "SNAB75369";
        }

        public string GetFirmwareVersion()
        {
            return "CL190 (HW01) V001";
        }
    }
}
