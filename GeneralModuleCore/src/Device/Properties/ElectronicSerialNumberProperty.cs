using LorsaLix.Dtos;

namespace GeneralModuleCore.Device.Properties
{
    /// <summary>
    /// The serial number of the electronic.
    /// </summary>
    public class ElectronicSerialNumberProperty : IProperty
    {
        public ElectronicSerialNumberProperty(string property = null)
        {
            Property = property;
        }

        public int Id => 2;

        public string Property { get; }
    }
}
