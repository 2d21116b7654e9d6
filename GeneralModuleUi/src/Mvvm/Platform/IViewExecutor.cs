using System;

namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// Executor of a platform view: the model selected from the store and the event raised with
    /// each new one.
    /// </summary>
    public interface IViewExecutor<TModel>
    {
        TModel Model { get; }

        event Action<TModel> OnModelChange;
    }
}
