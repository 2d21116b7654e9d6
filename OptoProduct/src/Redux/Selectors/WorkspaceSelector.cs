/*
 * Gives the workspace state as WorkspaceReducer keeps it: the dashboards, the shown index and the
 * kept widgets.
 */
using OptoProduct.Redux.State;

namespace OptoProduct.Redux.Selectors
{
    public class WorkspaceSelector : IWorkspaceSelector
    {
        public WorkspaceState Select(ReduxState state)
        {
            return state.WorkspaceState;
        }
    }
}
