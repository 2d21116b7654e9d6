using System.Collections.Generic;
using GeneralModuleUi.Dto;

namespace GeneralModuleUi.Redux
{
    /// <summary>
    /// Several actions of one widget dispatched as one, so that the store changes once for all of
    /// them.
    /// </summary>
    public class EnumerableWidgetAction : IWidgetAction
    {
        public EnumerableWidgetAction(WidgetId widgetId, IEnumerable<IWidgetAction> actions)
        {
            WidgetId = widgetId;
            Actions = actions;
        }

        public WidgetId WidgetId { get; set; }

        public IEnumerable<IWidgetAction> Actions { get; }
    }
}
