namespace GeneralModuleUi.Services
{
    /// <summary>
    /// Turns one line of a file, given its 0-based index and its fields, into an item.
    /// </summary>
    public delegate TResult FileLineFunc<in T1, in T2, out TResult>(T1 index, T2 fields);
}
