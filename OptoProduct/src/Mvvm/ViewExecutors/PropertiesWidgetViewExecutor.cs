using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using EvmeVo.Services;
using GeneralModuleUi.Device;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;
using OptoProduct.Mvvm.Models;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The properties widget: the properties of the widget's electronic, or of its product, as the
    /// platform reads them from the controller under the keys the platform and the module give.
    /// </summary>
    public class PropertiesWidgetViewExecutor : AbstractWidgetViewExecutor<PropertiesWidgetModel>, IPropertiesWidgetViewExecutor
    {
        [Dependency]
        public IElectronicsManager ElectronicsManager { private get; set; }

        [Dependency]
        public IProductManager ProductManager { private get; set; }

        [Dependency]
        public IPlatformContextResolver ContextResolver { private get; set; }

        public override void PostConstructor()
        {
            Model = new PropertiesWidgetModel(ImmutableList<KeyValuePair<string, string>>.Empty);
        }

        /// <summary>
        /// Without a product type, the electronic's. An electronic no longer connected has none.
        /// </summary>
        public void LoadProperties(ElectronicType electronicType, ProductType productType)
        {
            var properties = productType == null
                ? ElectronicsManager.GetProperties(WidgetId.ElectronicId, electronicType)
                : ProductManager.GetProperties(WidgetId.ElectronicId, WidgetId.ProductId, electronicType);
            Model.Properties = properties ?? ImmutableList<KeyValuePair<string, string>>.Empty;
            // A module has one picture, or none.
            Model.ModuleImage = ContextResolver.ResolveAll<IModuleImage>(electronicType).SingleOrDefault();
            Model.ProductType = productType;
            PropagateModelChange(Model);
        }
    }
}
