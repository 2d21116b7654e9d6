using LorsaLix.Dtos;

namespace GeneralModuleCore.Device.Properties
{
    /// <summary>
    /// The type of the product.
    /// </summary>
    public class ProductTypeProperty : IProperty
    {
        public ProductTypeProperty(string property = null)
        {
            Property = property;
        }

        public int Id => 3;

        public string Property { get; }
    }
}
