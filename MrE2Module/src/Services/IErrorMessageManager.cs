namespace MrE2Module.Services
{
    public interface IErrorMessageManager
    {
        /// <summary>
        /// Shows error message box.
        /// </summary>
        /// <param name="errorMessage">The error message.</param>
        /// <param name="caption">The caption.</param>
        void ShowErrorMessageBox(string errorMessage, string caption);

        /// <summary>
        /// Shows an OK/Cancel warning; returns true only when the user confirms with OK.
        /// </summary>
        bool ShowWarningMessageBox(string warningMessage, string caption);
    }
}
