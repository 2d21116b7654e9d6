using GeneralModuleUi.Dto;
using OptoProduct.Dto;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Puts a system's widget, built or kept, on a dashboard: the one of dashboardId, or the one shown
    /// for -1.
    /// </summary>
    public class AddSystemToDashboardAction : IAction
    {
        public AddSystemToDashboardAction(WidgetId widgetId, SystemState system, WidgetContentState content, long dashboardId)
        {
            WidgetId = widgetId;
            System = system;
            Content = content;
            DashboardId = dashboardId;
        }

        public WidgetId WidgetId { get; }

        public SystemState System { get; }

        public WidgetContentState Content { get; }

        public long DashboardId { get; }
    }
}
