/*
 * Resolves services from the main Unity container or from a per-electronic-type container. The
 * per-type containers are found among the ModuleContextDto registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.KnowledgeBase;
using LorsaLix.Dtos;
using OptoProductUtils.Module;
using Unity;
using Unity.Resolution;

namespace EvmeVo.Services
{
    public class ContextResolver : IPlatformContextResolver
    {
        private UnityContainer Container { get; set; }

        /// <summary>
        /// Must be called before any Resolve; until then Container is null. PlatformCoreRegistrar
        /// makes Unity call it on creation.
        /// </summary>
        public void PostConstructor(UnityContainer container)
        {
            Container = container;
        }
        
        public T Resolve<T>()
        {
            return Container.Resolve<T>();
        }
        
        public IList<T> ResolveAll<T>()
        {
            return Container.ResolveAll<T>().ToList();
        }
        
        public T Resolve<T>(string id)
        {
            return Container.Resolve<T>(id);
        }
        
        public T Resolve<T>(ElectronicType electronicType, string id)
        {
            return GetContext(electronicType).Context.Resolve<T>(id);
        }
        
        public T Resolve<T>(ElectronicType electronicType)
        {
            return GetContext(electronicType).Context.Resolve<T>();
        }

        public IList<T> ResolveAll<T>(ElectronicType electronicType)
        {
            return GetContext(electronicType).Context.ResolveAll<T>().ToList();
        }

        public T Resolve<T>(params ResolverOverride[] parameters)
        {
            return Container.Resolve<T>(parameters);
        }
        
        private ModuleContextDto GetContext(ElectronicType electronicType)
        {
            // Calls this class's own ResolveAll, so the candidates come from the main container
            // and match on the Type member only.
            var context = this.ResolveAll<ModuleContextDto>()
                .SingleOrDefault(moduleContext => Equals(moduleContext.Id.Type, electronicType.Type));
            // No match throws ArgumentException. More than one match makes SingleOrDefault throw
            // InvalidOperationException before this check.
            if (context == null)
            {
                throw new ArgumentException($"Context not found for {electronicType}");
            }

            return context;
        }
    }
}
