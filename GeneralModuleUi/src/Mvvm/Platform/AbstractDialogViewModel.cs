using System.Windows;

namespace GeneralModuleUi.Mvvm.Platform
{
    /// <summary>
    /// View model of a dialog that the dialog service shows under Title. The dialog's commands
    /// close it with CloseDialog.
    /// </summary>
    public abstract class AbstractDialogViewModel<TViewExecutor, TModel, TRootState> :
        AbstractViewModel<TViewExecutor, TModel, TRootState>, IDialog
        where TViewExecutor : IViewExecutor<TModel>
    {
        public abstract string Title { get; }

        /// <summary>
        /// Called by the dialog service when the dialog is shown.
        /// </summary>
        public virtual void OnDialogOpen()
        {
        }

        protected void CloseDialog(Window window)
        {
            window.Close();
        }
    }
}
