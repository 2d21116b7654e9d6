using Unity.Attributes;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Device
{
    /// <summary>
    /// This class implements the IInterceptorController interface.
    /// It could be used to intercept the device communication.
    /// </summary>
    public class InterceptorController
        : IInterceptorController
    {
        /// <summary>
        /// Backing member variable containing the controller, which should be enhanced by the InterceptorController member functions.
        /// </summary>
        private IDeviceController _sourceController;

        /// <summary>
        /// Property Injection setter function. 
        /// </summary>
        [Dependency]
        public IDeviceController SourceController { set => _sourceController = value; }

        /// <summary>
        /// Controller property holding the product type information.
        /// </summary>
        public ProductProperties ProductType => _sourceController.ProductType;

        /// <summary>
        /// Controller property holding the electronic type information.
        /// </summary>
        public ElectronicProperties ElectronicsType => _sourceController.ElectronicsType;

        /// <summary>
        /// This function connects a device transporter to a device.
        /// </summary>
        /// <param name="port"> Object containing the port name and pid of the device to connect. </param>
        /// <returns> True if the connection succeeded, otherwise false. </returns>
        public bool Connect(IDevicePort port)
        {
            // Every member forwards to the injected controller unchanged. This gives a single
            // place to add behaviour around a call without touching the wrapped controller.
            return _sourceController.Connect(port);
        }

        /// <summary>
        /// This function disconnects the device.
        /// </summary>
        public void Disconnect()
        {
            // The type properties are read live from the wrapped controller, so after this call
            // they reflect whatever the wrapped Disconnect leaves behind.
            _sourceController.Disconnect();
        }

        /// <summary>
        /// This function tells a connected device to go into the device firmware update mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool GoToDfuMode()
        {
            return _sourceController.GoToDfuMode();
        }

        /// <summary>
        /// This function tells a connected device to change its mode to pro-mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool ChangeModeToPro()
        {
            return _sourceController.ChangeModeToPro();
        }

        /// <summary>
        /// This function tells a connected device to change its mode to simple-mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool ChangeModeToSimple()
        {
            return _sourceController.ChangeModeToSimple();
        }

        /// <summary>
        /// This function checks the actual connection state.
        /// </summary>
        /// <returns> True if there is an open connection, false if there is not. </returns>
        public bool IsConnected()
        {
            return _sourceController.IsConnected();
        }

        /// <summary>
        /// Checks whether the Controller is still connected and opens a connection if the connection is lost.
        /// </summary>
        /// <returns> True if the is a connection, false if there is no connection. </returns>
        public bool Reconnect()
        {
            return _sourceController.Reconnect();
        }

        /// <summary>
        /// This function returns the serial number of the electronic board.
        /// </summary>
        /// <returns> Returns the serial number of the electronic board as string. </returns>
        public string GetElectronicSerialNumber()
        {
            return _sourceController.GetElectronicSerialNumber();
        }

        /// <summary>
        /// This function returns the serial number of the product board.
        /// </summary>
        /// <returns> Returns the serial number of the product board as string. </returns>
        public string GetProductSerialNumber()
        {
            return _sourceController.GetProductSerialNumber();
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start the reading. </param>
        /// <param name="length"> The number of bytes to read. </param>
        /// <returns> Returns the bytes from the electronic board EEPROM. </returns>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            // Index and length are passed through unchecked, so range rules are entirely those of
            // the wrapped controller.
            return _sourceController.GetMirrorEepromBytes(index, length);
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start the reading. </param>
        /// <param name="length"> The number of bytes to read. </param>
        /// <returns> Returns the bytes from the product board EEPROM. </returns>
        public byte[] GetBoardEepromBytes(int index, int length)
        {
            return _sourceController.GetBoardEepromBytes(index, length);
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start to write the bytes. </param>
        /// <param name="bytes"> The bytes to write to the EEPROM. </param>
        public void SetMirrorEepromBytes(int index, byte[] bytes)
        {
            // The caller's array is handed on as given, with no copy taken here.
            _sourceController.SetMirrorEepromBytes(index, bytes);
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start to write the bytes. </param>
        /// <param name="bytes"> The bytes to write to the EEPROM. </param>
        public void SetBoardEepromBytes(int index, byte[] bytes)
        {
            _sourceController.SetBoardEepromBytes(index, bytes);
        }

        /// <summary>
        /// Retrieves the device's runtime status
        /// </summary>
        /// <returns> a list of all active device-error states </returns>
        public EDeviceErrorState[] GetDeviceStatus()
        {
            // Forwards to GetDeviceStatus on the wrapped controller. The error state array it
            // returns is passed back unchanged.
            return _sourceController.GetDeviceStatus();
        }

        /// <summary>
        /// Resets the error flags
        /// </summary>
        public void ResetErrorFlags()
        {
            _sourceController.ResetErrorFlags();
        }
    }
}
