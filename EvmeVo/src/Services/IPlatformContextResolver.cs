using System.Collections.Generic;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;

namespace EvmeVo.Services
{
    /// <summary>
    /// The platform's resolver: from its own container, or from the container of the module whose
    /// electronic type is given.
    /// </summary>
    public interface IPlatformContextResolver : IContextResolver
    {
        void PostConstructor(UnityContainer container);

        IList<T> ResolveAll<T>();

        T Resolve<T>(ElectronicType electronicType);

        IList<T> ResolveAll<T>(ElectronicType electronicType);
    }
}
