// Stand-in for Redux.NET's reducer: computes the next state from the current one and an action.
namespace Redux
{
    public delegate TState Reducer<TState>(TState previousState, IAction action);
}
