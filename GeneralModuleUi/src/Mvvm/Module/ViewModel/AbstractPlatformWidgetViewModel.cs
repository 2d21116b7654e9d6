using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using LorsaLix.Dtos;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    /// <summary>
    /// Widget view model of a platform system (ids above 2000), which serves any electronic: the
    /// platform system sets the electronic and product type it shows before PostCreatingWidget.
    /// </summary>
    public abstract class AbstractPlatformWidgetViewModel<TViewExecutor, TModel, TViewModel> :
        AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
        where TViewExecutor : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        public ElectronicType ElectronicType { get; set; }

        /// <summary>
        /// Null for a widget built without a product.
        /// </summary>
        public ProductType ProductType { get; set; }

        public virtual void PostCreatingWidget()
        {
        }
    }
}
