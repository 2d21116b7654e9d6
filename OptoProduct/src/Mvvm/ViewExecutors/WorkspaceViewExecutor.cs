using GeneralModuleUi.Dto;
using OptoProduct.Holders;
using OptoProduct.Redux.Actions;
using OptoProduct.Redux.Selectors;
using OptoProduct.Redux.State;
using OptoProduct.Resources.Localization;
using Unity;

namespace OptoProduct.Mvvm.ViewExecutors
{
    /// <summary>
    /// The dashboards: shows one, adds and renames them, closes a widget and runs its menu entries.
    /// </summary>
    public class WorkspaceViewExecutor : AbstractRenameViewExecutor<IWorkspaceSelector, WorkspaceState, ReduxState>, IWorkspaceViewExecutor
    {
        [Dependency]
        public IWidgetViewHolder WidgetViewHolder { private get; set; }

        protected override object GetRelatedTreeParts(ReduxState state)
        {
            return state.WorkspaceState;
        }

        public void SelectDashboard(int index)
        {
            Dispatch(new SelectDashboardAction(index));
        }

        public void AddDashboard()
        {
            Dispatch(new AddDashboardAction());
        }

        public void RenameDashboard(DashboardState dashboard)
        {
            RenameSelectedItem(dashboard, dashboard?.Name, Localization.Dashboard,
                name => new RenameDashboardAction(dashboard.Id, name));
        }

        /// <summary>
        /// Takes the widget off the dashboard shown. Shown nowhere else, it is closed: its close
        /// hook runs (a polling widget stops), and opening it again runs its reopen hook.
        /// </summary>
        public void CloseWidget(WidgetId widgetId)
        {
            var isOnOtherDashboard = WidgetViewHolder.WidgetAlreadyOnOtherDashboard(widgetId);
            Dispatch(new CloseWidgetAction(widgetId));
            if (!isOnOtherDashboard)
            {
                WidgetViewHolder.GetWidgetViewModel(widgetId)?.PostCloseWidget();
            }
        }

        public void ExecuteMenuItem(WidgetId widgetId, int actionItemId)
        {
            WidgetViewHolder.GetWidgetViewModel(widgetId)?.ExecuteMenuItem(actionItemId);
        }

        public object GetWidgetView(WidgetId widgetId)
        {
            return WidgetViewHolder.GetView(widgetId);
        }
    }
}
