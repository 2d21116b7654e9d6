using OptoProduct.Mvvm.Models;
using OptoProduct.Mvvm.ViewExecutors;
using OptoProduct.Mvvm.ViewModel;
using OptoProduct.Mvvm.Views;
using OptoProduct.Resources.Localization;

namespace OptoProduct.Device.Systems
{
    /// <summary>
    /// The properties of an electronic, or of a product on it, with the module's picture. Its id is
    /// below 3000, so its widget keeps the product selected.
    /// </summary>
    public class PropertiesPlatformSystemUi : AbstractPlatformSystemUi<IPropertiesWidgetViewExecutor, PropertiesWidgetModel, PropertiesWidgetViewModel>
    {
        public override long Id => 2001;

        public override string Label => Localization.Properties;

        protected override object CreateView(PropertiesWidgetViewModel viewModel)
        {
            return new PropertiesWidgetView {DataContext = viewModel};
        }
    }
}
