namespace MrE2Module.Services
{
    /// <summary>
    /// IsFileEmpty checks only the byte length; WriteToFile replaces any existing content rather
    /// than appending.
    /// </summary>
    public interface IFileSystemProviderManager
    {
        /// <summary>
        /// Determines whether [is file empty] [the specified file path].
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns><c>true</c> if [is file empty] [the specified file path]; otherwise, <c>false</c>.</returns>
        bool IsFileEmpty(string filePath);

        /// <summary>
        /// Writes to file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="csv">The CSV.</param>
        void WriteToFile(string filePath, string csv);
    }
}
