using Unity;

namespace OptoProductUtils.Module
{
    /// <summary>
    /// The MEF contract of a module: the loader gives it its own container to register into.
    /// </summary>
    public interface IModuleRegistrar
    {
        string Id { get; }
        void Register(UnityContainer container, bool isDevelopment);
    }
}
