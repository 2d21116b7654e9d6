/*
 * Property descriptor with fixed Id 0x0D; the optional Property string is stored at construction,
 * defaults to null, and is read-only afterwards.
 */
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace MrE2ModuleSdk.Device.Properties
{
    public class BoardVersionProperty : IProperty
    {
        public BoardVersionProperty(string property = null)
        {
            Property = property;
        }

        public int Id { get { return 0x0D; } }
        public string Property { get; }
    }
}
