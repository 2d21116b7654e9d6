namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// What the dialog service asks of a dialog's view model, whatever its executor and model.
    /// </summary>
    public interface IDialog
    {
        string Title { get; }

        void OnDialogOpen();
    }
}
