/*
 * Controller of a Gardasoft-Driver with a single lens. Nearly every member passes straight to a
 * transporter that is picked once in the constructor: the in-memory dummy in development mode, and
 * otherwise the text-command transporter. AssignProducts must run before ProductTypesList is read.
 * It asks for the lens type, reads the lens serial number from the EEPROM through the same
 * transporter, and lists at most one product. Electronic and product properties come from the
 * values passed in, not from the device.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GardasoftDriverModuleSdk.Utils;
using GeneralModuleCore.Device.Properties;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace GardasoftDriverModuleSdk.Device
{
    /// <summary>
    /// Controller of the Gardasoft-Driver. The lens on it is its product.
    /// </summary>
    public class GardasoftDriverDeviceController : IGardasoftDriverDeviceController
    {
        /// <summary>
        /// Fixed for the controller's lifetime; if the development flag changes afterwards, this
        /// instance keeps its transporter.
        /// </summary>
        private readonly IGardasoftDriverDeviceTransporter _transporter;

        public GardasoftDriverDeviceController(ElectronicProperties electronicsType)
        {
            // The development flag swaps in the dummy transporter, so no call reaches hardware.
            _transporter = GardasoftDriverSdkConstants.IsDevelopment
                ? (IGardasoftDriverDeviceTransporter)new DummyGardasoftDriverDeviceTransporter()
                : new GardasoftDriverDeviceTransporter();
            ElectronicsType = electronicsType;
        }

        public ElectronicProperties ElectronicsType { get; }

        /// <summary>
        /// Null until AssignProducts has run.
        /// </summary>
        public List<ProductProperties> ProductTypesList { get; private set; }

        public bool Connect(IDevicePort port)
        {
            return _transporter.Connect(port);
        }

        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return _transporter.Connect(ipAddressPortPair);
        }

        public void Disconnect()
        {
            _transporter.Disconnect();
        }

        public bool IsConnected()
        {
            return _transporter.IsConnected();
        }

        public bool Reconnect()
        {
            return _transporter.Reconnect();
        }

        /// <summary>
        /// The connected lens, if any, named by the serial number in its EEPROM. A lens the
        /// portfolio does not know is an "Unknown lens (Gardasoft)".
        /// </summary>
        public void AssignProducts()
        {
            // A new list on every call, so a lens removed since the last call leaves the list
            // empty instead of stale.
            ProductTypesList = new List<ProductProperties>();
            var lensType = _transporter.GetLensType();
            // A null or empty lens type means no lens. The list stays empty and the EEPROM is not
            // read.
            if (string.IsNullOrEmpty(lensType))
            {
                return;
            }

            // A type listed in KnownLensTypes is kept as reported, and any other becomes
            // UnknownLensType. Either way " (Gardasoft)" is appended below.
            var productType = GardasoftDriverSdkConstants.KnownLensTypes.Contains(lensType)
                ? lensType
                : GardasoftDriverSdkConstants.UnknownLensType;
            // The ASCII decoding is not trimmed, so any unused bytes in the serial number field
            // stay in the string as they are.
            var serialNumber = Encoding.ASCII.GetString(GetEepromBytes(
                GardasoftDriverSdkConstants.LensSerialNumberEepromIndex, GardasoftDriverSdkConstants.LensSerialNumberLength));
            ProductTypesList.Add(new ProductProperties(new ProductType($"{productType} (Gardasoft)"), serialNumber));
        }

        public string GetElectronicSerialNumber()
        {
            return _transporter.GetElectronicSerialNumber();
        }

        /// <summary>
        /// Built from the ElectronicProperties given to the constructor; the device is not queried.
        /// </summary>
        public IProperty[] GetElectronicProperties()
        {
            return new IProperty[]
            {
                new ElectronicTypeProperty(ElectronicsType.Type.Type),
                new ElectronicSerialNumberProperty(ElectronicsType.SerialNumber)
            };
        }

        /// <summary>
        /// Uses only the type and serial number of the product passed in.
        /// </summary>
        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return new IProperty[]
            {
                new ProductTypeProperty(product.Type.Type),
                new ProductSerialNumberProperty(product.SerialNumber)
            };
        }

        /// <summary>
        /// The controller reports no error states.
        /// </summary>
        public IDeviceErrorState[] GetDeviceStatus()
        {
            return new IDeviceErrorState[0];
        }

        public void ResetErrorFlags()
        {
        }

        /// <summary>
        /// Nothing to do: the controller goes on with its own configuration after the program exits.
        /// </summary>
        public void CleanUpDevice()
        {
        }

        public string[] ReadConfiguration()
        {
            return _transporter.ReadConfiguration();
        }

        public void SaveConfigurationToMemory()
        {
            _transporter.SaveConfigurationToMemory();
        }

        public void ClearConfiguration()
        {
            _transporter.ClearConfiguration();
        }

        /// <summary>
        /// AssignProducts also reads the serial number through this. The dummy throws
        /// ArgumentOutOfRangeException past its 256 bytes, and the real transporter throws
        /// InvalidDataException on a short or malformed reply.
        /// </summary>
        public byte[] GetEepromBytes(int index, int length)
        {
            return _transporter.GetEepromBytes(index, length);
        }

        public void SetEepromBytes(int index, byte[] bytes)
        {
            _transporter.SetEepromBytes(index, bytes);
        }

        public float ReadTemperature()
        {
            return _transporter.ReadTemperature();
        }

        public void SetFocalPower(float focalPower)
        {
            _transporter.SetFocalPower(focalPower);
        }

        /// <summary>
        /// Returns the focal power the device reports as set, which can differ from the request:
        /// the dummy clamps to -2..3, so asking for 5 returns 3.
        /// </summary>
        public float SetFocalPowerWithResponse(float focalPower)
        {
            return _transporter.SetFocalPowerWithResponse(focalPower);
        }

        public (float Minimum, float Maximum) ReadMinimumMaximumFocalPower()
        {
            return _transporter.ReadMinimumMaximumFocalPower();
        }
    }
}
