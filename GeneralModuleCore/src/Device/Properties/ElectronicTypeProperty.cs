/*
 * Holds an electronic's type text as a read-only property with the fixed id 1, set once when
 * built.
 */
using LorsaLix.Dtos;

namespace GeneralModuleCore.Device.Properties
{
    /// <summary>
    /// The type of the electronic.
    /// </summary>
    public class ElectronicTypeProperty : IProperty
    {
        /// <summary>
        /// Without an argument, Property stays null.
        /// </summary>
        public ElectronicTypeProperty(string property = null)
        {
            Property = property;
        }

        public int Id => 1;

        public string Property { get; }
    }
}
