namespace LorsaLix.Dtos
{
    /// <summary>
    /// A property registered by a module with the text key under which it is shown.
    /// </summary>
    public interface IPropertyWithKey : IProperty
    {
        string Key { get; }
    }
}
