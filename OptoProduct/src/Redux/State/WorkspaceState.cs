using System.Collections.Immutable;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The dashboards, the one shown, and every widget built so far, whichever dashboards show it.
    /// </summary>
    public class WorkspaceState
    {
        public WorkspaceState(ImmutableList<DashboardState> dashboards, int selectedDashboardIndex,
            ImmutableList<WidgetHolderItem> allWidgetList)
        {
            Dashboards = dashboards;
            SelectedDashboardIndex = selectedDashboardIndex;
            AllWidgetList = allWidgetList;
        }

        public ImmutableList<DashboardState> Dashboards { get; }

        public int SelectedDashboardIndex { get; }

        public ImmutableList<WidgetHolderItem> AllWidgetList { get; }
    }
}
