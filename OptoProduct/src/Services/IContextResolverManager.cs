/*
 * Gets the modules' electronic types through the given platform context resolver.
 */
using System.Collections;
using EvmeVo.Services;

namespace OptoProduct.Services
{
    public interface IContextResolverManager
    {
        IEnumerable GetModuleElectronicsTypes(IPlatformContextResolver contextResolver);
    }
}
