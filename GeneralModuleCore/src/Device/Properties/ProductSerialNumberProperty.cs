using LorsaLix.Dtos;

namespace GeneralModuleCore.Device.Properties
{
    /// <summary>
    /// The serial number of the product.
    /// </summary>
    public class ProductSerialNumberProperty : IProperty
    {
        public ProductSerialNumberProperty(string property = null)
        {
            Property = property;
        }

        public int Id => 4;

        public string Property { get; }
    }
}
