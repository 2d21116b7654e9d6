using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// Shows the dashboard at the index.
    /// </summary>
    public class SelectDashboardAction : IAction
    {
        public SelectDashboardAction(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
