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
        /// cancellation is first checked. The loop reads its own worker, so one that is stopped but
        /// still asleep ends there even when a new worker has started.
        /// </summary>
        private void UpdateModelThread(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker) sender;
            do
            {
                PeriodicUpdateModel();
                PropagateModelChange(Model);

            } while (!IsWorkerCanceled(worker));

            worker.Dispose();
        }

        /// <summary>
        /// Checks cancellation before and after the sleep, so a stop requested during the wait ends
        /// the loop without another refresh.
        /// </summary>
        private bool IsWorkerCanceled(BackgroundWorker worker)
        {
            if (worker.CancellationPending)
            {
                return true;
            }

            Thread.Sleep(_sleepInterval);

            return worker.CancellationPending;
        }

        public void StopUpdatingModel()
        {
            _worker.CancelAsync();
        }

        /// <summary>
        /// A new worker: the stopped one may still be asleep, and cannot run again until it ends.
        /// </summary>
        public void RestartUpdatingModel()
        {
            StartUpdatingModel();
        }
    }
}
