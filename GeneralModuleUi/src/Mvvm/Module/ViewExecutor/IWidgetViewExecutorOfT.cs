using System;

namespace GeneralModuleUi.Mvvm.Module.ViewExecutor
{
    /// <summary>
    /// Executor contract seen by a widget view model: the model it owns and the event raised with
    /// each new model.
    /// </summary>
    public interface IWidgetViewExecutor<TModel> : IWidgetViewExecutor
    {
        TModel Model { get; }

        event Action<TModel> OnModelChange;
    }
}
