namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// Shows the dialog whose template matches the view model, modally.
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// The dialog's result, or default when it was cancelled.
        /// </summary>
        T OpenDialogFromTemplate<T>(object viewModel);
    }
}
