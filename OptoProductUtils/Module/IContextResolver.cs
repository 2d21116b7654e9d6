using Unity.Resolution;

namespace OptoProductUtils.Module
{
    /// <summary>
    /// Resolves from the container of the module that holds the caller.
    /// </summary>
    public interface IContextResolver
    {
        T Resolve<T>();
        T Resolve<T>(params ResolverOverride[] parameters);
    }
}
