/*
 * Supplies a StreamReader opened on a given file path.
 */
using System.IO;

namespace MrE2Module.Services
{
    public interface IStreamProviderManager
    {
        StreamReader GetReader(string filePath);
    }
}
