namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// A dialog view model that hands its result to whoever opened it.
    /// </summary>
    public interface IReturnValueDialog<T>
    {
        T Result { get; set; }
    }
}
