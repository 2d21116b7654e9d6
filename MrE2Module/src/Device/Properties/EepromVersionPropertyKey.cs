using MrE2ModuleSdk.Device.Properties;
using LorsaLix.Dtos;
using MrE2Module.Resources.Localization;

namespace MrE2Module.Device.Properties
{
    /// <summary>
    /// The properties widget's key of the mirror's EEPROM version.
    /// </summary>
    public class EepromVersionPropertyKey : EepromVersionProperty, IPropertyWithKey
    {
        public string Key => Localization.EepromVersion;
    }
}
