using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace GeneralModuleUi.Services
{
    /// <summary>
    /// File handling of the import and export managers: the user picks the file in a dialog, and
    /// a failure to read, parse or write gives null or false rather than an exception.
    /// </summary>
    public abstract class AbstractImportExportManager
    {
        /// <summary>
        /// The file chosen to open, or null when the dialog is cancelled.
        /// </summary>
        protected virtual string HandleFilePath(string fileExtension, string fileFilter)
        {
            var openFileDialog = new OpenFileDialog
            {
                DefaultExt = fileExtension,
                Filter = fileFilter,
                CheckPathExists = true
            };

            return openFileDialog.ShowDialog() == true ? openFileDialog.FileName : null;
        }

        /// <summary>
        /// The result of parse, or default (null) when it throws.
        /// </summary>
        protected T HandleParsingExceptions<T>(Func<T> parse)
        {
            try
            {
                return parse();
            }
            catch (Exception)
            {
                return default;
            }
        }

        /// <summary>
        /// One item per line, from the line's index and its fields split at the delimiters. The
        /// file is read as the result is enumerated.
        /// </summary>
        protected IEnumerable<T> ReadFileLines<T>(string filePath, FileLineFunc<int, string[], T> handleLine,
            char[] delimiters)
        {
            return File.ReadLines(filePath).Select((line, index) => handleLine(index, line.Split(delimiters)));
        }

        /// <summary>
        /// The file chosen to save to, proposed as fileName, or null when the dialog is cancelled.
        /// </summary>
        protected virtual string HandleSaveFilePath(string fileName, string fileExtension, string fileFilter)
        {
            var saveFileDialog = new SaveFileDialog
            {
                FileName = fileName,
                DefaultExt = fileExtension,
                Filter = fileFilter,
                AddExtension = true,
                CheckPathExists = true
            };

            return saveFileDialog.ShowDialog() == true ? saveFileDialog.FileName : null;
        }

        /// <summary>
        /// Writes the data as text to a file the user picks, proposed as fileName. False when the
        /// dialog is cancelled or the file cannot be written.
        /// </summary>
        protected bool ExportIntoFile<T>(T data, Func<T, string> toText, string fileExtension, string fileFilter,
            string fileName)
        {
            var filePath = HandleSaveFilePath(fileName, fileExtension, fileFilter);
            if (filePath == null)
            {
                return false;
            }

            try
            {
                File.WriteAllText(filePath, toText(data));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
