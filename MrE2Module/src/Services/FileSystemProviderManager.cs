/*
 * Wraps System.IO calls that check a file for zero length and write text to it.
 */
using System.IO;

namespace MrE2Module.Services
{
    public class FileSystemProviderManager : IFileSystemProviderManager
    {
        public bool IsFileEmpty(string filePath)
        {
            var fileInfo = new FileInfo(filePath);
            // FileInfo.Length throws if the file does not exist.
            return fileInfo.Length.Equals(0);
        }

        public void WriteToFile(string filePath, string csv)
        {
            File.WriteAllText(filePath, csv);
        }
    }
}
