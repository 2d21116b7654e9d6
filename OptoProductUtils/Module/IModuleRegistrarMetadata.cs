namespace OptoProductUtils.Module
{
    /// <summary>
    /// MEF metadata view of the [ExportMetadata] entries on an IModuleRegistrar export.
    /// </summary>
    public interface IModuleRegistrarMetadata
    {
        string Id { get; }
        int Version { get; }
    }
}
