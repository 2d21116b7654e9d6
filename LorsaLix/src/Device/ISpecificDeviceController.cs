using System.Collections.Generic;
using LorsaLix.Dtos;

namespace LorsaLix.Device
{
    /// <summary>
    /// The controller a module gives the platform for one connected electronic and the products on
    /// it.
    /// </summary>
    public interface ISpecificDeviceController : IDeviceController
    {
        List<ProductProperties> ProductTypesList { get; }

        bool Connect(IIpAddressPortPair ipAddressPortPair);

        /// <summary>
        /// Reads which products are attached and fills ProductTypesList.
        /// </summary>
        void AssignProducts();

        string GetElectronicSerialNumber();

        IProperty[] GetElectronicProperties();

        IProperty[] GetProductProperties(ProductProperties product);

        IDeviceErrorState[] GetDeviceStatus();

        void ResetErrorFlags();

        /// <summary>
        /// Leaves the device in a safe state before the program exits.
        /// </summary>
        void CleanUpDevice();
    }
}
