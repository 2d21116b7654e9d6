using GeneralModuleUi.Dto;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Takes a widget off the dashboard shown; the widget is kept for opening it again.
    /// </summary>
    public class CloseWidgetAction : IAction
    {
        public CloseWidgetAction(WidgetId widgetId)
        {
            WidgetId = widgetId;
        }

        public WidgetId WidgetId { get; }
    }
}
