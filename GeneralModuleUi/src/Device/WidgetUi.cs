using GeneralModuleUi.Mvvm.Module.ViewExecutor;
using GeneralModuleUi.Mvvm.Module.ViewModel;

namespace GeneralModuleUi.Device
{
    /// <summary>
    /// One built widget: its view (a WPF control whose DataContext is the view model), its view
    /// model and the view model's executor.
    /// </summary>
    public class WidgetUi
    {
        public WidgetUi(object view, IWidgetViewModel viewModel, IWidgetViewExecutor executor)
        {
            View = view;
            ViewModel = viewModel;
            Executor = executor;
        }

        public object View { get; }

        public IWidgetViewModel ViewModel { get; }

        public IWidgetViewExecutor Executor { get; }
    }
}
