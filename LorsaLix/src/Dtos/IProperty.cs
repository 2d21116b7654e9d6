namespace LorsaLix.Dtos
{
    /// <summary>
    /// One property a device reports, e.g. its board version; Id ties it to its display key.
    /// </summary>
    public interface IProperty
    {
        int Id { get; }

        string Property { get; }
    }
}
