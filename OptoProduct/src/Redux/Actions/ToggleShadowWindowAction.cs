using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Shows the shadow over the main window, or hides it again: dispatched when a dialog opens and
    /// when it closes.
    /// </summary>
    public class ToggleShadowWindowAction : IAction
    {
    }
}
