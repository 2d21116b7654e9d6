namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// View model of a window of its own, such as the splash screen.
    /// </summary>
    public abstract class AbstractWindowViewModel<TViewExecutor, TModel, TRootState> :
        AbstractViewModel<TViewExecutor, TModel, TRootState>
        where TViewExecutor : IViewExecutor<TModel>
    {
    }
}
