using System.ComponentModel;
using System.Threading;
using LorsaLix.Device;
using OptoProductUtils.Module;
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Module.Model;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    /// <summary>
    /// Base for widgets whose model is refreshed on a background worker and pushed to the view
    /// after every refresh.
    /// </summary>
    public abstract class AbstractPeriodicModelUpdateWidgetViewExecutor<TModel> :
        AbstractWidgetViewExecutor<TModel>,
        IPeriodicModelUpdateWidgetViewExecutor<TModel>
        where TModel : AbstractWidgetModel
    {
        private BackgroundWorker _worker;
        private readonly int _sleepInterval;

        protected abstract void PeriodicUpdateModel();

        /// <summary>
        /// sleepInterval is the pause between refreshes, in milliseconds, as passed to
        /// Thread.Sleep.
        /// </summary>
        protected AbstractPeriodicModelUpdateWidgetViewExecutor(int sleepInterval)
        {
            _sleepInterval = sleepInterval;
        }

        public void StartUpdatingModel()
        {
            _worker = new BackgroundWorker();
            _worker.DoWork += UpdateModelThread;
            _worker.WorkerSupportsCancellation = true;
            _worker.RunWorkerAsync();
        }

        /// <summary>
        /// Runs on the worker thread. The model is always refreshed and propagated once before
        /// cancellation is first checked.
        /// </summary>
        private void UpdateModelThread(object sender, DoWorkEventArgs e)
        {
            do
            {
                PeriodicUpdateModel();
                PropagateModelChange(Model);

            } while (!IsWorkerCanceled());

            _worker.Dispose();
        }

        /// <summary>
        /// Checks cancellation before and after the sleep, so a stop requested during the wait ends
        /// the loop without another refresh.
        /// </summary>
        private bool IsWorkerCanceled()
        {
            if (_worker.CancellationPending)
            {
                return true;
            }

            Thread.Sleep(_sleepInterval);

            return _worker.CancellationPending;
        }

        public void StopUpdatingModel()
        {
            _worker.CancelAsync();
        }

        public void RestartUpdatingModel()
        {
            _worker.RunWorkerAsync();
        }
    }
}
