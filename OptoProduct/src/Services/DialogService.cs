using System.Windows;
using GeneralModuleUi.Mvvm.Platform;

namespace OptoProduct.Services
{
    /// <summary>
    /// Shows a dialog's view model in a modal window over the main window. The window's content is
    /// the view model itself, which the data template of its type in App.xaml turns into its view.
    /// </summary>
    public class DialogService : IDialogService
    {
        public T OpenDialogFromTemplate<T>(object viewModel)
        {
            var dialog = (IDialog) viewModel;
            var window = new Window
            {
                Title = dialog.Title,
                Content = viewModel,
                Owner = Application.Current.MainWindow,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            window.Loaded += (sender, e) => dialog.OnDialogOpen();
            window.ShowDialog();

            return viewModel is IReturnValueDialog<T> returnValueDialog ? returnValueDialog.Result : default;
        }
    }
}
