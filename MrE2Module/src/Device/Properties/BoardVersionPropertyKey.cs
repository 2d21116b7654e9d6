/*
 * Board version property that also carries a key, read from the localized firmware-version string
 * each time it is accessed.
 */
using MrE2ModuleSdk.Device.Properties;
using LorsaLix.Dtos;
using MrE2Module.Resources.Localization;

namespace MrE2Module.Device.Properties
{
    public class BoardVersionPropertyKey : BoardVersionProperty, IPropertyWithKey
    {
        public BoardVersionPropertyKey() : base(null)
        {
        }

        public string Key => Localization.FirmwareVersion;
    }
}
