// Stand-in for Redux.NET's Redux.Store<TState>: one state, replaced by the reducer on every dispatch.
using System;
using System.Collections.Generic;

namespace Redux
{
    public class Store<TState> : IStore<TState>
    {
        private readonly object _syncRoot = new object();
        private readonly Reducer<TState> _reducer;
        private readonly List<IObserver<TState>> _observers = new List<IObserver<TState>>();
        private readonly Queue<(TState State, IObserver<TState>[] Observers)> _pendingStates =
            new Queue<(TState State, IObserver<TState>[] Observers)>();
        private TState _state;
        private bool _isNotifying;

        public Store(Reducer<TState> reducer, TState initialState = default)
        {
            _reducer = reducer ?? throw new ArgumentNullException(nameof(reducer));
            _state = initialState;
        }

        /// <summary>
        /// Reduces under a lock, so concurrent dispatches never lose a state. Observers are called
        /// outside the lock, in dispatch order, by whichever thread is already notifying: an
        /// observer that dispatches, or blocks on another thread that dispatches, does not deadlock.
        /// </summary>
        public IAction Dispatch(IAction action)
        {
            lock (_syncRoot)
            {
                _state = _reducer(_state, action);
                _pendingStates.Enqueue((_state, _observers.ToArray()));
                if (_isNotifying)
                {
                    return action;
                }

                _isNotifying = true;
            }

            NotifyPendingStates();
            return action;
        }

        public TState GetState()
        {
            lock (_syncRoot)
            {
                return _state;
            }
        }

        /// <summary>
        /// The observer gets the current state at once, then every state dispatched after this call.
        /// </summary>
        public IDisposable Subscribe(IObserver<TState> observer)
        {
            TState state;
            lock (_syncRoot)
            {
                _observers.Add(observer);
                state = _state;
            }

            observer.OnNext(state);
            return new Subscription(this, observer);
        }

        private void NotifyPendingStates()
        {
            try
            {
                while (true)
                {
                    (TState State, IObserver<TState>[] Observers) pending;
                    lock (_syncRoot)
                    {
                        if (_pendingStates.Count == 0)
                        {
                            _isNotifying = false;
                            return;
                        }

                        pending = _pendingStates.Dequeue();
                    }

                    foreach (IObserver<TState> observer in pending.Observers)
                    {
                        observer.OnNext(pending.State);
                    }
                }
            }
            catch
            {
                // A throwing observer ends this round; the states still queued go out with the next dispatch.
                lock (_syncRoot)
                {
                    _isNotifying = false;
                }

                throw;
            }
        }

        private void Unsubscribe(IObserver<TState> observer)
        {
            lock (_syncRoot)
            {
                _observers.Remove(observer);
            }
        }

        private sealed class Subscription : IDisposable
        {
            private readonly Store<TState> _store;
            private readonly IObserver<TState> _observer;

            public Subscription(Store<TState> store, IObserver<TState> observer)
            {
                _store = store;
                _observer = observer;
            }

            public void Dispose()
            {
                _store.Unsubscribe(_observer);
            }
        }
    }
}
