using EvmeVo.Services;
using GeneralModuleUi.Device;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using LorsaLix.Dtos;
using Unity;

namespace OptoProduct.Device.Systems
{
    /// <summary>
    /// Binds a platform system to its view model, resolved in the platform's container, and to its
    /// view.
    /// </summary>
    public abstract class AbstractPlatformSystemUi<TViewExecutor, TModel, TViewModel> : IPlatformSystemUi
        where TViewExecutor : IWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
        where TViewModel : AbstractPlatformWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        [Dependency]
        public IPlatformContextResolver ContextResolver { protected get; set; }

        public abstract long Id { get; }

        public abstract string Label { get; }

        public virtual bool IsAvailable(ElectronicType electronicType)
        {
            return true;
        }

        /// <summary>
        /// The widget's view, a control whose DataContext is the view model.
        /// </summary>
        protected abstract object CreateView(TViewModel viewModel);

        /// <summary>
        /// Each call builds a new widget, as a module's device system does; the view model then
        /// learns the types it serves and loads what it shows.
        /// </summary>
        public WidgetUi GetUiWidget(WidgetId widgetId, ElectronicType electronicType, ProductType productType)
        {
            var viewModel = ContextResolver.Resolve<TViewModel>();
            viewModel.ElectronicType = electronicType;
            viewModel.ProductType = productType;
            viewModel.ViewExecutorPlatform.PostConstructor();
            viewModel.RegisterWidgetId(widgetId);
            viewModel.PostConstructor();
            viewModel.PostCreatingWidget();

            return new WidgetUi(CreateView(viewModel), viewModel, viewModel.ViewExecutorPlatform);
        }
    }
}
