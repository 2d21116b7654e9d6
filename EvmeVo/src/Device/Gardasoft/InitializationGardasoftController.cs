/*
 * Opens a Gardasoft port through the injected transporter and records the unit's identity as
 * ElectronicProperties. The other members forward to the transporter.
 */
using LorsaLix.Device;
using LorsaLix.Dtos;
using Unity;

namespace EvmeVo.Device.Gardasoft
{
    public class InitializationGardasoftController : IInitializationGardasoftController
    {
        /// <summary>
        /// Set by Unity property injection; Connect and the other members fail with a null
        /// reference if this was never set.
        /// </summary>
        [Dependency]
        public IInitializationGardasoftTransporter Transporter { private get; set; }

        public ElectronicProperties ElectronicsType { get; private set; }


        public bool Connect(IDevicePort port)
        {
            if (!Transporter.Connect(port)) return false;
            // Both values are read before the null check, so a missing firmware version still
            // costs a serial-number read. The null check decides success, and Disconnect releases
            // the port on failure.
            var fwVersion = Transporter.GetFirmwareVersion();
            var serialNumber = Transporter.GetElectronicSerialNumber();
            if (fwVersion == null)
            {
                Transporter.Disconnect();
                return false;
            }
            
            // The type name is the same for every Gardasoft unit. A null serial becomes
            // "NoSerialNumber". After Disconnect, this property keeps the value set by the last
            // successful Connect.
            ElectronicsType = new ElectronicProperties(new ElectronicType("Gardasoft-Driver"), serialNumber ?? "NoSerialNumber");
            return true;
        }

        public void Disconnect()
        {
            Transporter.Disconnect();
        }

        public bool IsConnected()
        {
            return Transporter.IsConnected();
        }

        public bool Reconnect()
        {
            return Transporter.Reconnect();
        }
    }
}
