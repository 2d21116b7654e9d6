using System.Collections.Generic;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace OptoProduct.Tests.Platform
{
    /// <summary>
    /// A connected electronic of the test module, carrying one lens.
    /// </summary>
    public class TestDeviceController : ISpecificDeviceController
    {
        public TestDeviceController(ElectronicProperties electronicProperties)
        {
            ElectronicsType = electronicProperties;
        }

        public ElectronicProperties ElectronicsType { get; }

        public List<ProductProperties> ProductTypesList { get; } = new List<ProductProperties>();

        public IDevicePort Port { get; private set; }

        public int ReconnectCount { get; private set; }

        public bool Connect(IDevicePort port)
        {
            Port = port;
            return true;
        }

        public bool Connect(IIpAddressPortPair ipAddressPortPair)
        {
            return false;
        }

        public void Disconnect()
        {
            Port = null;
        }

        public bool IsConnected()
        {
            return Port != null;
        }

        public bool Reconnect()
        {
            ReconnectCount++;
            return true;
        }

        public void AssignProducts()
        {
            ProductTypesList.Add(new ProductProperties(new ProductType("EL-16-40-TC (ICC-4c/PWM)"), "LENS0001"));
        }

        public string GetElectronicSerialNumber()
        {
            return ElectronicsType.SerialNumber;
        }

        public IProperty[] GetElectronicProperties()
        {
            return new IProperty[0];
        }

        public IProperty[] GetProductProperties(ProductProperties product)
        {
            return new IProperty[0];
        }

        public IDeviceErrorState[] GetDeviceStatus()
        {
            return new IDeviceErrorState[0];
        }

        public void ResetErrorFlags()
        {
        }

        public void CleanUpDevice()
        {
        }
    }
}
