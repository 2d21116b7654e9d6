namespace GeneralModuleUi.Redux
{
    /// <summary>
    /// Picks the model of one view out of the root state of the store.
    /// </summary>
    public interface ISelector<TModel, TRootState>
    {
        TModel Select(TRootState state);
    }
}
