/*
 * Lists the Id of every ModuleContextDto the given resolver returns, as a non-generic enumerable.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using OptoProduct.Resources.Localization;
using EvmeVo.Dtos;
using EvmeVo.Services;
using LorsaLix.Dtos;
using OptoProductUtils.Module;

#endregion

namespace OptoProduct.Services
{
    public class ContextResolverManager : IContextResolverManager
    {
        public IEnumerable GetModuleElectronicsTypes(IPlatformContextResolver contextResolver)
        {
            // Select is deferred, so the projection to Id runs only when the caller enumerates the
            // result.
            return contextResolver.ResolveAll<ModuleContextDto>()
                                  .Select(module => module.Id);
        }
    }
}
