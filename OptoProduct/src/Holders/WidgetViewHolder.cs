/*
 * Keeps each built widget's view, view model and that view model's ViewExecutorPlatform together
 * in one WidgetUi under its widget id, through the base holder's Register and Get. The getters
 * return null where Get finds nothing. Whether another dashboard holds a widget is read from the
 * store's workspace state at the moment of the call.
 */
using System.Linq;
using GeneralModuleUi.Device;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Holders;
using GeneralModuleUi.Mvvm.Module.ViewModel;
using OptoProduct.Redux.State;
using Redux;
using Unity;

namespace OptoProduct.Holders
{
    public class WidgetViewHolder : AbstractHolder<WidgetId, WidgetUi>, IWidgetViewHolder
    {
        [Dependency]
        public IStore<ReduxState> Store { private get; set; }

        public bool WidgetAlreadyOnOtherDashboard(WidgetId widgetId)
        {
            var workspace = Store.GetState().WorkspaceState;
            // Skips the shown dashboard by its position, not by comparing dashboards.
            return workspace.Dashboards.Where((dashboard, index) => index != workspace.SelectedDashboardIndex)
                .Any(dashboard => dashboard.WidgetList.Any(widget => Equals(widget.WidgetWrapperId.WidgetId, widgetId)));
        }

        public IWidgetViewModel GetWidgetViewModel(WidgetId widgetId)
        {
            return Get(widgetId)?.ViewModel;
        }

        public object GetView(WidgetId widgetId)
        {
            return Get(widgetId)?.View;
        }

        public void RegisterView(WidgetId widgetId, object view, IWidgetViewModel viewModel)
        {
            // Reads viewModel.ViewExecutorPlatform, so viewModel must not be null.
            Register(widgetId, new WidgetUi(view, viewModel, viewModel.ViewExecutorPlatform));
        }
    }
}
