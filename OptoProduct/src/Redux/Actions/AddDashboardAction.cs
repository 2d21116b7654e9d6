using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Adds an empty dashboard and shows it.
    /// </summary>
    public class AddDashboardAction : IAction
    {
    }
}
