using Unity.Attributes;
using LorsaLix.Dtos;
using LorsaLix.Device;
using EvmeVo.KnowledgeBase;
using System;

namespace EvmeVo.Device
{
    /// <summary>
    /// This class implements the IDeviceController interface.
    /// Since the connection, disconnection and reconnection, is completely
    /// device specific, this functionality is implemented in this class.
    /// </summary>
    public class InitializationController : IDeviceController
    {
        /// <summary>
        /// This InitializationController needs a InitializationTransporter.
        /// In this reference the transporter is stored.
        /// </summary>
        private IInitializationTransporter _transporter;

        /// <summary>
        /// A IDeviceController reference is supplied with a concrete InitializationTransporter instance by a property injection.
        /// The InitializationTransporter object that is transferred via this property injection, are created with a dependency
        /// injection defined in the setup file.
        /// </summary>
        [Dependency]
        public IInitializationTransporter InitializationTransporter { set => _transporter = value; }

        /// <summary>
        /// Property holding the product type information of the connected device.
        /// </summary>
        public ProductProperties ProductType { get; private set; }

        /// <summary>
        /// Property holding the electronic type information of the connected device.
        /// </summary>
        public ElectronicProperties ElectronicsType { get; private set; }

        /// <summary>
        /// This function connects a device transporter to a device.
        /// </summary>
        /// <param name="port"> Object containing the port name and pid of the device to connect. </param>
        /// <returns> True if the connection succeeded, otherwise false. </returns>
        public bool Connect(IDevicePort port)
        {
            // A failed transport connect returns false before any device command is sent, leaving
            // ProductType and ElectronicsType as they were.
            if (_transporter.Connect(port) == false)
            {
                return false;
            }

            // Pro mode is requested before the serials are read. Its result is not checked, so the
            // serial reads below run whether or not the mode change succeeded.
            _transporter.ChangeModeToPro();

            string electonicSerialNumber = _transporter.GetElectronicSerialNumber();
            string productSerialNumber = _transporter.GetProductSerialNumber();

            // A missing serial from either board counts as a failed connection. The transport is
            // closed again so no half-open link is left behind.
            if ((electonicSerialNumber is null) || (productSerialNumber is null))
            {
                _transporter.Disconnect();
                return false;
            }

            // The PID decides the board types. Item1 of the list entry names the electronic type
            // and Item2 names the product type.
            if (EvmeVoConstants.JalvinixPidList.ContainsKey(port.Pid))
            {
                ElectronicsType = new ElectronicProperties(new ElectronicType(EvmeVoConstants.JalvinixPidList[port.Pid].Item1), electonicSerialNumber);
                // The electronic board is always recorded. A product serial equal to
                // NoDeviceSerialNumber leaves ProductType null, so callers must allow a null
                // ProductType after a successful connect.
                ProductType = productSerialNumber.Equals(EvmeVoConstants.NoDeviceSerialNumber) ? null : // no scan-head connected
                    new ProductProperties(new ProductType(EvmeVoConstants.JalvinixPidList[port.Pid].Item2), productSerialNumber);
            }
            else
            {
                // An unknown PID closes the transport and throws instead of returning false.
                // Callers that only check the boolean result will not see this case.
                _transporter.Disconnect();
                throw new Exception("Device Type not recognized");
            }

            // True is reached only when both serials were read and the PID was found in the list.
            return true;
        }

        /// <summary>
        /// This function disconnects a device transporter from its device.
        /// </summary>
        public void Disconnect()
        {
            // The transport is closed first, then the cached types are cleared. After this,
            // ProductType and ElectronicsType are null until the next successful Connect.
            _transporter.Disconnect();
            ElectronicsType = null;
            ProductType = null;
        }

        /// <summary>
        /// This function tells a connected device to go into the device firmware update mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool GoToDfuMode()
        {
            return _transporter.GoToDfuMode();
        }

        /// <summary>
        /// This function tells a connected device to change its mode to pro-mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool ChangeModeToPro()
        {
            return _transporter.ChangeModeToPro();
        }

        /// <summary>
        /// This function tells a connected device to change its mode to simple-mode.
        /// </summary>
        /// <returns> Returns true after the command was successfully sent to the device. </returns>
        public bool ChangeModeToSimple()
        {
            return _transporter.ChangeModeToSimple();
        }

        /// <summary>
        /// This function checks the actual connection state.
        /// </summary>
        /// <returns> True if there is an open connection, false if there is not. </returns>
        public bool IsConnected()
        {
            // Reports the transporter's state only. ProductType and ElectronicsType may still hold
            // values from the last Connect even when this returns false.
            return _transporter.IsConnected();
        }

        /// <summary>
        /// Checks whether the Controller is still connected and opens a connection if the connection is lost.
        /// </summary>
        /// <returns> True if the is a connection, false if there is no connection. </returns>
        public bool Reconnect()
        {
            // The cached type properties are left as they are, so a reconnect to a different
            // device keeps the previous types until Connect runs again.
            return _transporter.Reconnect();
        }

        /// <summary>
        /// This function returns the serial number of the electronic board.
        /// </summary>
        /// <returns> Returns the serial number of the electronic board as string. </returns>
        public string GetElectronicSerialNumber()
        {
            return _transporter.GetElectronicSerialNumber();
        }

        /// <summary>
        /// This function returns the serial number of the product board.
        /// </summary>
        /// <returns> Returns the serial number of the product board as string. </returns>
        public string GetProductSerialNumber()
        {
            return _transporter.GetProductSerialNumber();
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start the reading. </param>
        /// <param name="length"> The number of bytes to read. </param>
        /// <returns> Returns the bytes from the electronic board EEPROM. </returns>
        public byte[] GetMirrorEepromBytes(int index, int length)
        {
            return _transporter.GetMirrorEepromBytes(index, length);
        }

        /// <summary>
        /// This function returns the bytes from the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start the reading. </param>
        /// <param name="length"> The number of bytes to read. </param>
        /// <returns> Returns the bytes from the product board EEPROM. </returns>
        public byte[] GetBoardEepromBytes(int index, int length)
        {
            return _transporter.GetBoardEepromBytes(index, length);
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start to write the bytes. </param>
        /// <param name="bytes"> The bytes to write to the EEPROM. </param>
        public void SetMirrorEepromBytes(int index, byte[] bytes)
        {
            _transporter.SetMirrorEepromBytes(index, bytes);
        }

        /// <summary>
        /// This function loads some bytes to the EEPROM.
        /// </summary>
        /// <param name="index"> The index at which to start to write the bytes. </param>
        /// <param name="bytes"> The bytes to write to the EEPROM. </param>
        public void SetBoardEepromBytes(int index, byte[] bytes)
        {
            _transporter.SetBoardEepromBytes(index, bytes);
        }

        /// <summary>
        /// Retrieves the device's runtime status
        /// </summary>
        /// <returns> a list of all active device-error states </returns>
        public EDeviceErrorState[] GetDeviceStatus()
        {
            // The transporter method is named GetDeviceErrorStates, while this interface exposes
            // it as GetDeviceStatus.
            return _transporter.GetDeviceErrorStates();
        }

        /// <summary>
        /// Resets the error flags
        /// </summary>
        public void ResetErrorFlags()
        {
            _transporter.ResetErrorFlags();
        }
    }
}
