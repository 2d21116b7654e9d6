using System.Collections.Immutable;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// One dashboard of the workspace and the widgets on it, in the order they were added.
    /// </summary>
    public class DashboardState
    {
        public DashboardState(long id, string name, ImmutableList<WidgetWrapperState> widgetList)
        {
            Id = id;
            Name = name;
            WidgetList = widgetList;
        }

        public long Id { get; }

        public string Name { get; }

        public ImmutableList<WidgetWrapperState> WidgetList { get; }
    }
}
