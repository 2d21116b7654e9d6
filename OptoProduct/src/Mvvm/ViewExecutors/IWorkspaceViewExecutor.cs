/*
 * What the dashboards' view model and its widget items call: choose, add and rename dashboards,
 * close a widget, and run its menu entries.
 */
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Platform;
using OptoProduct.Redux.State;

namespace OptoProduct.Mvvm.ViewExecutors
{
    public interface IWorkspaceViewExecutor : IViewExecutor<WorkspaceState>
    {
        void SelectDashboard(int index);

        void AddDashboard();

        void RenameDashboard(DashboardState dashboard);

        void CloseWidget(WidgetId widgetId);

        void ExecuteMenuItem(WidgetId widgetId, int actionItemId);

        /// <summary>
        /// Null for a widget the holder has no view for.
        /// </summary>
        object GetWidgetView(WidgetId widgetId);
    }
}
