using EvmeVo.Resources.Localization;
using GeneralModuleCore.Device.Properties;
using LorsaLix.Dtos;

namespace EvmeVo.Device.Properties
{
    /// <summary>
    /// The properties widget's key of the product's serial number: a general property that the
    /// controllers of every module report.
    /// </summary>
    public class ProductSerialNumberPropertyKey : ProductSerialNumberProperty, IPropertyWithKey
    {
        public string Key => Localization.SerialNumber;
    }
}
