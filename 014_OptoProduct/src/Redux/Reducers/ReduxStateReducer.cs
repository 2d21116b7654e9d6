using OptoProduct.Redux.Actions;
using OptoProduct.Redux.State;
using Redux;

namespace OptoProduct.Redux.Reducers
{
    /// <summary>
    /// The reducer of the shell's store: each part of the state has its own reducer, which hands
    /// back the same part for an action that does not concern it.
    /// </summary>
    public static class ReduxStateReducer
    {
        public static ReduxState Execute(ReduxState state, IAction action)
        {
            return new ReduxState(ToolboxReducer.Execute(state.ToolboxState, action),
                DialogReducer.Execute(state.DialogState, action),
                action is ToggleShadowWindowAction ? !state.IsShadowWindowOpen : state.IsShadowWindowOpen);
        }
    }
}
