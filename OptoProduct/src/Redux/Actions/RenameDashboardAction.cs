/*
 * Carries a dashboard's id and its new name; WorkspaceReducer finds the dashboard by that id and
 * keeps its widgets.
 */
using Redux;

namespace OptoProduct.Redux.Actions
{
    public class RenameDashboardAction : IAction
    {
        public RenameDashboardAction(long dashboardId, string name)
        {
            DashboardId = dashboardId;
            Name = name;
        }

        public long DashboardId { get; }

        public string Name { get; }
    }
}
