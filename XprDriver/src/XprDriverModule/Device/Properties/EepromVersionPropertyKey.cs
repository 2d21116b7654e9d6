/*
 * EEPROM version property that also exposes its localized display name as the IPropertyWithKey
 * key.
 */
using XprDriverModuleSdk.Device.Properties;
using LorsaLix.Dtos;
using XprDriverModule.Resources.Localization;

namespace XprDriverModule.Device.Properties
{
    public class EepromVersionPropertyKey : EepromVersionProperty, IPropertyWithKey
    {
        public string Key => Localization.EepromVersion;
    }
}
