using System.Windows.Controls;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using LorsaLix.Device;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// Binds a core device system to the view model and view of its widget.
    /// </summary>
    public abstract class AbstractUiDeviceSystem<TCoreSystem, TViewModel, TView> : IUiDeviceSystem
        where TCoreSystem : IDeviceSystem, new()
        where TViewModel : IWidgetViewModel
        where TView : UserControl, new()
    {
        public long Id => new TCoreSystem().Id;

        public abstract string Label { get; }

        protected abstract TViewModel ResolveViewModel();

        /// <summary>
        /// Each call builds a new widget. The executor creates its model first, then gets the
        /// widget id, then the view model takes the model over.
        /// </summary>
        public WidgetUi GetUiWidget(WidgetId widgetId)
        {
            var viewModel = ResolveViewModel();
            viewModel.ViewExecutorPlatform.PostConstructor();
            viewModel.RegisterWidgetId(widgetId);
            viewModel.PostConstructor();

            var view = new TView { DataContext = viewModel };
            return new WidgetUi(view, viewModel, viewModel.ViewExecutorPlatform);
        }
    }
}
