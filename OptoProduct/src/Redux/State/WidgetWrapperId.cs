/*
 * Pairs a dashboard's id with a widget's id, so the same widget shown on two dashboards gets two
 * distinct wrapper ids.
 */
using GeneralModuleUi.Dto;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// A widget on one dashboard.
    /// </summary>
    public class WidgetWrapperId
    {
        public WidgetWrapperId(long dashboardId, WidgetId widgetId)
        {
            DashboardId = dashboardId;
            WidgetId = widgetId;
        }

        public long DashboardId { get; }

        public WidgetId WidgetId { get; }
    }
}
