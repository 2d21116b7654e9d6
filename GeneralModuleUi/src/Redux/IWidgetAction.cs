using GeneralModuleUi.Dto;
using Redux;

namespace GeneralModuleUi.Redux
{
    /// <summary>
    /// An action for one widget: the executor stamps its widget id on it when it dispatches it.
    /// </summary>
    public interface IWidgetAction : IAction
    {
        WidgetId WidgetId { get; set; }
    }
}
