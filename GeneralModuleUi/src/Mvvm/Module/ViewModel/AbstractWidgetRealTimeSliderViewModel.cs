using System.Threading.Tasks;
using GeneralModuleUi.Dto;
using GeneralModuleUi.Mvvm.Module.Model;
using GeneralModuleUi.Mvvm.Module.ViewExecutor;

namespace GeneralModuleUi.Mvvm.Module.ViewModel
{
    public abstract class AbstractWidgetRealTimeSliderViewModel<TViewExecutor, TModel, TViewModel> : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
        where TViewExecutor : IWidgetViewExecutor<TModel> where TModel : AbstractWidgetModel
        where TViewModel : AbstractWidgetViewModel<TViewExecutor, TModel, TViewModel>
    {
        /// <summary>
        /// IsSet is a busy flag checked under the lock. A call made while a previous setTask runs
        /// is dropped, not queued; a setTask that throws is dropped too, and frees the flag.
        /// </summary>
        protected async void SetWhenAvailable(FloatDataModel data, System.Action setTask)
        {
            lock (data)
            {
                if (!data.IsSet)
                {
                    return;
                }

                data.IsSet = false;
            }

            try
            {
                await Task.Factory.StartNew(setTask);
            }
            catch (System.Exception)
            {
                // The next call sets again.
            }

            lock (data)
            {
                data.IsSet = true;
            }
        }
    }
}
