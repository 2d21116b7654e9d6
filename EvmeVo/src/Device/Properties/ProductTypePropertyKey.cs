using EvmeVo.Resources.Localization;
using GeneralModuleCore.Device.Properties;
using LorsaLix.Dtos;

namespace EvmeVo.Device.Properties
{
    /// <summary>
    /// The properties widget's key of the product's type: a general property that the
    /// controllers of every module report.
    /// </summary>
    public class ProductTypePropertyKey : ProductTypeProperty, IPropertyWithKey
    {
        public string Key => Localization.Type;
    }
}
