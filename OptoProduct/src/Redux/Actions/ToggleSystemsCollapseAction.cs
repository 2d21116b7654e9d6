using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Collapses the systems toolbox, or expands it again.
    /// </summary>
    public class ToggleSystemsCollapseAction : IAction
    {
    }
}
