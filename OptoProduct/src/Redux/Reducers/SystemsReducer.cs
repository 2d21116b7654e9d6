using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// Keeps the systems toolbox: the systems of the selection, and whether it is expanded.
    /// </summary>
    public static class SystemsReducer
    {
        public static SystemsState Execute(SystemsState state, IAction action)
        {
            switch (action)
            {
                case RefreshSystemsAction refresh:
                    return new SystemsState(refresh.Systems, refresh.OtherSystems, state.Expanded);
                case ToggleSystemsCollapseAction _:
                    return new SystemsState(state.Systems, state.OtherSystems, !state.Expanded);
                default:
                    return state;
            }
        }
    }
}
