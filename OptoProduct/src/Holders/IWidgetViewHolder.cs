using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.ViewModel;

namespace OptoProduct.Holders
{
    /// <summary>
    /// Keeps the view and view model of every widget built, for each dashboard that shows it.
    /// </summary>
    public interface IWidgetViewHolder
    {
        /// <summary>
        /// True when a dashboard other than the one shown holds the widget.
        /// </summary>
        bool WidgetAlreadyOnOtherDashboard(WidgetId widgetId);

        /// <summary>
        /// Null for a widget not built.
        /// </summary>
        IWidgetViewModel GetWidgetViewModel(WidgetId widgetId);

        object GetView(WidgetId widgetId);

        void RegisterView(WidgetId widgetId, object view, IWidgetViewModel viewModel);
    }
}
