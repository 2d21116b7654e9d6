using LorsaLix.Device;

namespace GeneralModuleCore.Device.Gardasoft
{
    /// <summary>
    /// Transporter of a Gardasoft controller; the subclass sets the driver.
    /// </summary>
    public abstract class AbstractGardasoftGeneralTransporter<TDriver> : IDeviceTransporter
        where TDriver : IGardasoftGeneralDeviceDriver
    {
        /// <summary>
        /// Version query of the controller's command set; it answers e.g. "CL190 (HW01) V001".
        /// </summary>
        private const string FirmwareVersionCommand = "VR";

        public TDriver Driver { get; set; }

        public bool Connect(IDevicePort port)
        {
            return Driver.ConnectLocked(port.Name);
        }

        /// <summary>
        /// Connects over Ethernet to the address and port the network search found.
        /// </summary>
        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return Driver.ConnectLocked(ipAddressPortPair.IpAddress, ((IpAddressPortPair)ipAddressPortPair).Port);
        }

        public void Disconnect()
        {
            Driver.DisconnectLocked();
        }

        public bool IsConnected()
        {
            return Driver.IsConnectedLocked();
        }

        public bool Reconnect()
        {
            return Driver.ReconnectLocked();
        }

        /// <summary>
        /// Null when the controller does not answer.
        /// </summary>
        public string GetFirmwareVersion()
        {
            return Driver.SendCommandWithResponseLocked(FirmwareVersionCommand);
        }

        /// <summary>
        /// The controller is not asked for a serial number; callers fall back to "NoSerialNumber".
        /// </summary>
        public string GetElectronicSerialNumber()
        {
            return null;
        }
    }
}
