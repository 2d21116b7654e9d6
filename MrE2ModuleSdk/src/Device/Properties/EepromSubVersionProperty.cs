/*
 * Property descriptor with fixed Id 0x0C; the optional Property string is stored at construction,
 * defaults to null, and is read-only afterwards.
 */
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Properties
{
    public class EepromSubVersionProperty : IProperty
    {
        public EepromSubVersionProperty(string property = null)
        {
            Property = property;
        }

        public int Id { get { return 0x0C; } }
        public string Property { get; }
    }
}
