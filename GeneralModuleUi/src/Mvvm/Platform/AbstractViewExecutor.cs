using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using GeneralModuleUi.Redux;
using Redux;
using Unity;

namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// Executor of a platform view on the shell's store. Its model is what the selector picks from
    /// the root state, picked again each time the tree parts the view depends on change.
    /// </summary>
    public abstract class AbstractViewExecutor<TSelector, TModel, TRootState> : IViewExecutor<TModel>
        where TSelector : ISelector<TModel, TRootState>
    {
        [Dependency]
        public IStore<TRootState> Store { protected get; set; }

        [Dependency]
        public TSelector Selector { protected get; set; }

        public TModel Model { get; private set; }

        public event Action<TModel> OnModelChange;

        /// <summary>
        /// Called by Unity once the store and the selector are injected. The store hands over its
        /// current state at once, so the model is set before anyone reads it.
        /// </summary>
        [InjectionMethod]
        public void PostConstructor()
        {
            Store.DistinctUntilChanged(GetRelatedTreeParts).Subscribe(state =>
            {
                Model = Selector.Select(state);
                OnModelChange?.Invoke(Model);
            });
        }

        /// <summary>
        /// The parts of the state the model is selected from, compared with Equals: the model is
        /// selected again only when they differ from the last ones.
        /// </summary>
        protected abstract object GetRelatedTreeParts(TRootState state);

        public void Dispatch(IAction action)
        {
            Store.Dispatch(action);
        }

        /// <summary>
        /// Dispatches the actions in order on the thread pool.
        /// </summary>
        public Task Dispatch(IAction[] actions)
        {
            return Task.Run(() =>
            {
                foreach (var action in actions)
                {
                    Store.Dispatch(action);
                }
            });
        }

        /// <summary>
        /// Dispatches the toggle actions, runs openDialog, which returns once the dialog is closed,
        /// then dispatches them again, e.g. to show a shadow over the main window and hide it.
        /// </summary>
        protected void OpenDialog(Action openDialog, params IAction[] toggleActions)
        {
            foreach (var action in toggleActions)
            {
                Dispatch(action);
            }

            openDialog();

            foreach (var action in toggleActions)
            {
                Dispatch(action);
            }
        }
    }
}
