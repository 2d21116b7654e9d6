/*
 * Shows the Microsoft.Win32 open and save dialogs and returns the chosen path as a string, or null
 * when the user cancels; both methods default to a CSV filter and extension.
 */
using Microsoft.Win32;

namespace MrE2Module.Services
{
    public class FileHandlerManager : IFileHandlerManager
    {
        public string GetFilePathWithOpenFileDialog(string extension = ".csv",
            string filter = "Comma-separated values (.csv)|*.csv")
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = extension,
                Filter = filter,
                CheckPathExists = true
            };


            // ShowDialog returns bool?, so only an explicit true means a file was chosen; false or
            // null means cancelled.
            var success = openFileDialog.ShowDialog();
            if (success == true)
                return openFileDialog.FileName;

            return null;
        }

        public string GetFilePathWithSaveFileDialog(string fileName = "ExportFile", string extension = ".csv",
            string filter = "Comma-separated values (.csv)|*.csv")
        {
            // AddExtension appends DefaultExt when the typed name has none, so the default
            // "ExportFile" becomes "ExportFile.csv".
            var saveFileDialog = new SaveFileDialog
            {
                FileName = fileName,
                DefaultExt = extension,
                Filter = filter,
                AddExtension = true,
                CheckPathExists = true
            };


            var success = saveFileDialog.ShowDialog();
            if (success == true)
                return saveFileDialog.FileName;

            // Callers must check for null before writing, since a cancelled or closed dialog lands
            // here.
            return null;
        }
    }
}
