using System;
using System.Collections.Generic;
using GeneralModuleCore.Device.Properties;
using LorsaLix.Device;
using LorsaLix.Dtos;
using XprDriverModuleSdk.Device.Properties;
using XprDriverModuleSdk.Utils;

namespace XprDriverModuleSdk.Device
{
    /// <summary>
    /// Controller object for XPR Driver device.
    /// </summary>
    public class XprDriverDeviceController : IXprDriverDeviceController
    {
        /// <summary>
        /// Default <see cref="IXprDriverDeviceTransporter"/> instance for this device controller.
        /// </summary>
        private IXprDriverDeviceTransporter _transporter;

        /// <summary>
        /// Public constructor of the device controller.
        /// </summary>
        /// <param name="electronicsType">
        /// The electronic properties.
        /// </param>
        /// <param name="port">
        /// The communication port.
        /// </param>
        public XprDriverDeviceController(ElectronicProperties electronicsType, IDevicePort port)
        {
            // The development flag swaps in a dummy transporter, so every call below reaches no
            // hardware when it is set.
            _transporter = XprDriverSdkConstants.IsDevelopment ? (IXprDriverDeviceTransporter)new DummyXprDriverDeviceTransporter() : new XprDriverDeviceTransporter();
            ElectronicsType = electronicsType;
            // With no port the constructor stops here and ProductTypesList stays null, so callers
            // must check it before use.
            if (port == null)
            {
                return;
            }

            AssignProductPropertiesList(port);
        }

        /// <summary>
        /// By connecting to the device, the simple product properties as type and serial number are checked.
        /// </summary>
        /// <param name="port"></param>
        private void AssignProductPropertiesList(IDevicePort port)
        {
            // The constructor itself opens a connection, reads the serial and closes it again, so
            // building a controller with a port costs a full round trip to the device.
            Connect(port);
            try
            {
                AssignProducts();
            }
            finally
            {
                // The device is put back into simple mode before disconnecting, since Connect had
                // switched it to pro mode.
                ChangeModeToSimple();
                Disconnect();
            }
        }

        /// <summary>
        /// Reads the serial number of the actuator on the board into a new product list.
        /// </summary>
        public void AssignProducts()
        {
            var serial = GetProductSerialNumber();
            ProductTypesList = new List<ProductProperties>();
            // A failed EEPROM read yields a null serial; the product is then left out and the list
            // stays empty rather than holding a null entry.
            if (serial != null)
            {
                ProductTypesList.Add(new ProductProperties(new ProductType("XPR-Actuator (XPR-Driver)"), serial));
            }
        }

        /// <summary>
        /// The electornic properties.
        /// </summary>
        /// <returns></returns>
        public ElectronicProperties ElectronicsType { get; }

        /// <summary>
        /// Property to get all the product properties types and serial numbers.
        /// </summary>
        public List<ProductProperties> ProductTypesList { get; private set; }

        /// <summary>
        /// By connecting to the device, the driver mode is changed to PRO.
        /// </summary>
        /// <param name="port">Specified device port</param>
        /// <returns><code>true</code> if the connection success, otherwise <code>false</code>.</returns>
        public bool Connect(IDevicePort port)
        {
            // Pro mode is requested only after a successful connect; its result is ignored, so a
            // true return means connected, not that the mode changed.
            var isConnected = _transporter.Connect(port);
            if (isConnected)
            {
                _transporter.ChangeModeToPro();
            }
            return isConnected;
        }

        /// <summary>
        /// The XPR-Driver is reached over a COM port only, so an IP address connection always
        /// fails.
        /// </summary>
        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return false;
        }

        /// <inheritdoc />
        public void Disconnect()
        {
            _transporter.Disconnect();
        }

        /// <inheritdoc />
        public bool IsConnected()
        {
            return _transporter.IsConnected();
        }

        /// <inheritdoc />
        public bool Reconnect()
        {
            return _transporter.Reconnect();
        }

        /// <inheritdoc />
        public IProperty[] GetElectronicProperties()
        {
            // Every call here issues several device reads, so the device must be connected first.
            return new IProperty[]
            {
                new ElectronicTypeProperty(ElectronicsType.Type.Type),
                new ElectronicSerialNumberProperty(ElectronicsType.SerialNumber),
                new BoardVersionProperty(
                    $"{GetBoardFirmwareMajorVersion()}.{GetBoardFirmwareMinorVersion()}.{GetBoardFirmwareBuildVersion()} ({GetBoardFirmwareId()/100:D1}-{GetBoardFirmwareBranch():D2}-{GetBoardFirmwareType()})")
            };
        }


        /// <inheritdoc />
        public int GetBoardFirmwareId()
        {
            return this._transporter.GetBoardFirmwareId();
        }


        /// <inheritdoc />
        public int GetBoardFirmwareBranch()
        {
            return this._transporter.GetBoardFirmwareBranch();
        }

        /// <inheritdoc />
        public char GetBoardFirmwareType()
        {
            return this._transporter.GetBoardFirmwareType();
        }

        /// <inheritdoc />
        public int GetBoardFirmwareMajorVersion()
        {
            return this._transporter.GetBoardFirmwareMajorVersion();
        }

        /// <inheritdoc />
        public int GetBoardFirmwareMinorVersion()
        {
            return this._transporter.GetBoardFirmwareMinorVersion();
        }

        /// <inheritdoc />
        public int GetBoardFirmwareRevisionVersion()
        {
            return this._transporter.GetBoardFirmwareRevisionVersion();
        }

        /// <inheritdoc />
        public int GetBoardFirmwareBuildVersion()
        {
            return this._transporter.GetBoardFirmwareBuildVersion();
        }

        /// <inheritdoc />
        public int GetEepromVersion()
        {
            return this._transporter.GetEepromVersion();
        }

        /// <inheritdoc />
        public int ReadTemperature()
        {
            return this._transporter.ReadTemperature();
        }

        /// <inheritdoc />
        public byte[] GetEepromBytes(int currentIndex, int length)
        {
            return this._transporter.GetEepromBytes(currentIndex, length);
        }

        /// <inheritdoc />
        public float ReadNominalDisplacement()
        {
            return this._transporter.ReadNominalDisplacement();
        }

        /// <inheritdoc />
        public float ReadNominalT75Transition()
        {
            return this._transporter.ReadNominalT75Transition();
        }

        /// <inheritdoc />
        public float ReadXprSam(EChannel channel)
        {
            return this._transporter.ReadXprSam(channel);
        }

        /// <inheritdoc />
        public float ReadResonanceFrequency(EChannel channel)
        {
            return this._transporter.ReadResonanceFrequency(channel);
        }

        /// <inheritdoc />
        public float ReadQFactor(EChannel channel)
        {
            return this._transporter.ReadQFactor(channel);
        }

        /// <inheritdoc />
        public void WriteInputSystemStageArbitraryVector(EChannel channel)
        {
            this._transporter.WriteInputSystemStageArbitraryVector(channel);
        }

        /// <inheritdoc />
        public void WriteArbitraryVectorValues(EChannel channel, IList<float> values, int requiredStartIndex = 0)
        {
            this._transporter.WriteArbitraryVectorValues(channel, values, requiredStartIndex);
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorRunning(bool channel0Running, bool channel1Running)
        {
            this._transporter.WriteInputSignalArbitraryVectorRunning(channel0Running, channel1Running);
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorSamplingFrequency(EChannel channel, float frequency)
        {
            this._transporter.WriteInputSignalArbitraryVectorSamplingFrequency(channel, frequency);
        }

        /// <inheritdoc />
        public void WriteInputSignalArbitraryVectorUnitType(EChannel channel, EUnitType unitType)
        {
            this._transporter.WriteInputSignalArbitraryVectorUnitType(channel, unitType);
        }

        /// <inheritdoc />
        public bool ReadInputSignalArbitraryVectorRunning(EChannel channel)
        {
            return this._transporter.ReadInputSignalArbitraryVectorRunning(channel);
        }

        /// <inheritdoc />
        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return new IProperty[]
            {
                new ProductTypeProperty(product.Type.Type),
                new ProductSerialNumberProperty(product.SerialNumber),
                new EepromVersionProperty(GetEepromVersion().ToString())
            };
        }

        /// <inheritdoc />
        public IDeviceErrorState[] GetDeviceStatus()
        {
            // No device error states are reported; this always returns an empty array.
            return new IDeviceErrorState[0];
        }

        /// <inheritdoc />
        public void ResetErrorFlags()
        {
        }

        /// <summary>
        /// Stops the arbitrary vector waveform on both channels.
        /// </summary>
        public void CleanUpDevice()
        {
            WriteInputSignalArbitraryVectorRunning(false, false);
        }

        /// <inheritdoc />
        public bool GoToDfuMode()
        {
            return this._transporter.GoToDfuMode();
        }

        /// <inheritdoc />
        public bool ChangeModeToPro()
        {
            return this._transporter.ChangeModeToPro();
        }

        /// <inheritdoc />
        public bool ChangeModeToSimple()
        {
            return this._transporter.ChangeModeToSimple();
        }

        /// <inheritdoc />
        public string GetElectronicSerialNumber()
        {
            return this._transporter.GetElectronicSerialNumber();
        }

        /// <inheritdoc />
        public string GetProductSerialNumber()
        {
            return this._transporter.GetProductSerialNumber();
        }
    }
}
