/*
 * Property descriptor with fixed Id 0x0B; the optional Property string is stored at construction,
 * defaults to null, and is read-only afterwards.
 */
using LorsaLix.Device;
using LorsaLix.Dtos;


namespace MrE2ModuleSdk.Device.Properties
{
    public class EepromVersionProperty : IProperty
    {
        public EepromVersionProperty(string property = null)
        {
            Property = property;
        }

        public int Id { get { return 0x0B; } }
        public string Property { get; }
    }
}
