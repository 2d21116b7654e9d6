/*
 * Opens a StreamReader on the path; the caller owns and must dispose it.
 */
using System.IO;

namespace MrE2Module.Services
{
    public class StreamProviderManager : IStreamProviderManager
    {
        public StreamReader GetReader(string filePath)
        {
            return new StreamReader(filePath);
        }
    }
}
