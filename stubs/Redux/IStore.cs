// Stand-in for Redux.NET's Redux.IStore<TState>: a state container observed as a stream of states.
using System;

namespace Redux
{
    public interface IStore<TState> : IObservable<TState>
    {
        IAction Dispatch(IAction action);

        TState GetState();
    }
}
