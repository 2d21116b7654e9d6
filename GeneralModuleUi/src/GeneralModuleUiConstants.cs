namespace GeneralModuleUi
{
    public static class GeneralModuleUiConstants
    {
        /// <summary>
        /// Separates the values of a line in the CSV files the modules import and export.
        /// </summary>
        public const char CsvDelimiter = ',';
    }
}
