/*
 * Forwards each member, unchanged, to one GardasoftDriverDeviceController that the constructor
 * builds from the given electronic properties. The class keeps no state besides that inner
 * controller, so connection state, EEPROM contents and focal power all live there, and calls must
 * come in whatever order the inner controller accepts.
 */
using System.Collections.Generic;
using GardasoftDriverModuleSdk.Device;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace GardasoftDriverModule.Device
{
    /// <summary>
    /// Pure pass-through to an inner device controller that this class creates itself. Unity wraps
    /// it in an interface proxy, which makes it the interception point.
    /// </summary>
    public class GardasoftDriverInterceptorController : IGardasoftDriverInterceptorController
    {
        /// <summary>
        /// The only field: set once in the constructor and never replaced, so every call on this
        /// instance reaches the same inner controller and its connection.
        /// </summary>
        private readonly IGardasoftDriverDeviceController _sourceController;

        /// <summary>
        /// The parameter name is bound by name through ParameterOverride in the resolver.
        /// </summary>
        public GardasoftDriverInterceptorController(ElectronicProperties electronicsType)
        {
            // Built with new rather than resolved from the container, so the inner controller
            // itself gets no proxy; only calls made through this outer object pass the
            // interception point.
            _sourceController = new GardasoftDriverDeviceController(electronicsType);
        }

        public ElectronicProperties ElectronicsType => _sourceController.ElectronicsType;

        public List<ProductProperties> ProductTypesList => _sourceController.ProductTypesList;

        /// <summary>
        /// Serial-port overload; it returns the inner controller's success flag as is.
        /// </summary>
        public bool Connect(IDevicePort port)
        {
            return _sourceController.Connect(port);
        }

        /// <summary>
        /// Ethernet overload; like the serial one, its result is the inner controller's.
        /// </summary>
        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return _sourceController.Connect(ipAddressPortPair);
        }

        public void Disconnect()
        {
            _sourceController.Disconnect();
        }

        public bool IsConnected()
        {
            return _sourceController.IsConnected();
        }

        public bool Reconnect()
        {
            return _sourceController.Reconnect();
        }

        public void AssignProducts()
        {
            _sourceController.AssignProducts();
        }

        public string GetElectronicSerialNumber()
        {
            return _sourceController.GetElectronicSerialNumber();
        }

        public IProperty[] GetElectronicProperties()
        {
            return _sourceController.GetElectronicProperties();
        }

        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return _sourceController.GetProductProperties(product);
        }

        public IDeviceErrorState[] GetDeviceStatus()
        {
            return _sourceController.GetDeviceStatus();
        }

        public void ResetErrorFlags()
        {
            _sourceController.ResetErrorFlags();
        }

        public void CleanUpDevice()
        {
            _sourceController.CleanUpDevice();
        }

        public string[] ReadConfiguration()
        {
            return _sourceController.ReadConfiguration();
        }

        public void SaveConfigurationToMemory()
        {
            _sourceController.SaveConfigurationToMemory();
        }

        public void ClearConfiguration()
        {
            _sourceController.ClearConfiguration();
        }

        /// <summary>
        /// This class checks neither index nor length; both go straight to the inner controller,
        /// and so does any exception it throws.
        /// </summary>
        public byte[] GetEepromBytes(int index, int length)
        {
            return _sourceController.GetEepromBytes(index, length);
        }

        public void SetEepromBytes(int index, byte[] bytes)
        {
            _sourceController.SetEepromBytes(index, bytes);
        }

        public float ReadTemperature()
        {
            return _sourceController.ReadTemperature();
        }

        public void SetFocalPower(float focalPower)
        {
            _sourceController.SetFocalPower(focalPower);
        }

        /// <summary>
        /// Unlike SetFocalPower, this returns the float that the inner controller reports back
        /// after setting.
        /// </summary>
        public float SetFocalPowerWithResponse(float focalPower)
        {
            return _sourceController.SetFocalPowerWithResponse(focalPower);
        }

        /// <summary>
        /// The named tuple is passed back as is, so callers read Minimum and Maximum exactly as the
        /// inner controller gives them.
        /// </summary>
        public (float Minimum, float Maximum) ReadMinimumMaximumFocalPower()
        {
            return _sourceController.ReadMinimumMaximumFocalPower();
        }
    }
}
