using System.Windows;
using Prism.Mvvm;
using Unity;

namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// View model of a platform view: shows the executor's model when it is injected and each new
    /// model after that, on the UI thread.
    /// </summary>
    public abstract class AbstractViewModel<TViewExecutor, TModel, TRootState> : BindableBase
        where TViewExecutor : IViewExecutor<TModel>
    {
        protected TViewExecutor ViewExecutor;

        [Dependency]
        public TViewExecutor InjectedViewExecutor
        {
            set
            {
                ViewExecutor = value;
                ViewExecutor.OnModelChange += OnViewExecutorChangeOnMainThread;
                OnViewExecutorChange(ViewExecutor.Model);
            }
        }

        protected abstract void OnViewExecutorChange(TModel model);

        private void OnViewExecutorChangeOnMainThread(TModel model)
        {
            Application.Current.Dispatcher?.Invoke(() => OnViewExecutorChange(model));
        }
    }
}
