/*
 * Abstracts picking a file path through open and save dialogs, defaulting to CSV files.
 */
namespace MrE2Module.Services
{
    public interface IFileHandlerManager
    {
        string GetFilePathWithOpenFileDialog(string extension = ".csv", string filter = "Comma-separated values (.csv)|*.csv");
        string GetFilePathWithSaveFileDialog(string fileName = "ExportFile", string extension = ".csv", string filter = "Comma-separated values (.csv)|*.csv");
    }
}
