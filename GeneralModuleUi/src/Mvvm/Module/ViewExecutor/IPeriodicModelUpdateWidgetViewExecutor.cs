/*
 * Start, stop and restart control for an executor that refreshes its widget model in a background
 * loop.
 */
using GeneralModuleUi.Mvvm;
using GeneralModuleUi.Mvvm.Module;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    public interface IPeriodicModelUpdateWidgetViewExecutor<TModel> : IWidgetViewExecutor<TModel>
    {
        void StartUpdatingModel();
        void StopUpdatingModel();
        void RestartUpdatingModel();
    }
}
