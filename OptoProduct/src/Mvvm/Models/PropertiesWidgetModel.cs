using System.Collections.Generic;
using System.Collections.Immutable;
using System.Windows.Controls;
using GeneralModuleUi.Device;
using GeneralModuleUi.Mvvm.Module.Model;
using LorsaLix.Dtos;

namespace OptoProduct.Mvvm.Models
{
    /// <summary>
    /// The properties of an electronic or product under their keys, and the picture of its module.
    /// </summary>
    public class PropertiesWidgetModel : AbstractWidgetModel
    {
        public PropertiesWidgetModel(ImmutableList<KeyValuePair<string, string>> properties)
        {
            Properties = properties;
        }

        public ImmutableList<KeyValuePair<string, string>> Properties { get; set; }

        /// <summary>
        /// Null for a module that has no picture.
        /// </summary>
        public IModuleImage ModuleImage { get; set; }

        /// <summary>
        /// Null for the electronic alone.
        /// </summary>
        public ProductType ProductType { get; set; }

        /// <summary>
        /// Made when the view asks for it, on the view's thread, to which a control belongs.
        /// </summary>
        public UserControl Image => ModuleImage?.GetImage(ProductType);
    }
}
