using System.Collections.Generic;
using System.Linq;
using EvmeVo.Holders;
using EvmeVo.KnowledgeBase;
using LorsaLix;
using LorsaLix.Device;
using LorsaLix.Dtos;
using System;
using System.ComponentModel.Composition;
using Unity;

namespace EvmeVo.Services
{
    /// <summary>
    /// Shared base for the managers: resolves per-type controller resolvers and finds a live
    /// controller by id.
    /// </summary>
    public abstract class IoManager
    {
        /// <summary>
        /// Setter-only properties so the container can inject these while subclasses see only the
        /// fields.
        /// </summary>
        [Dependency]
        public IPortfolioConfigurationHolder PortfolioConfigurationHolder
        {
            set => _portfolioConfigurationHolder = value;
        }
        [Dependency]
        public IPlatformContextResolver InjectedContextResolver
        {
            set => ContextResolver = value;
        }
        protected IPlatformContextResolver ContextResolver;
        private IPortfolioConfigurationHolder _portfolioConfigurationHolder;

        protected IEnumerable<ElectronicType> GetAllTypes()
        {
            return _portfolioConfigurationHolder.GetAllElectronicTypes();
        }

        protected IDeviceControllerResolver GetResolver(ElectronicType type)
        {
            return ContextResolver.Resolve<IDeviceControllerResolver>(type);
        }

        protected ISetupControllerResolver GetSetupResolver(ElectronicType type)
        {
            return ContextResolver.Resolve<ISetupControllerResolver>(type);
        }

        /// <summary>
        /// The keys of an electronic type's properties: the platform's of the general properties
        /// (type and serial number of the electronic and of its products), its module's of the others.
        /// </summary>
        protected IList<IPropertyWithKey> GetPropertyKeys(ElectronicType electronicType)
        {
            return ContextResolver.ResolveAll<IPropertyWithKey>().Concat(ContextResolver.ResolveAll<IPropertyWithKey>(electronicType)).ToList();
        }

        /// <summary>
        /// Returns the first controller any known electronics type can give for this id, or null.
        /// </summary>
        protected IDeviceController GetController(EntityId electronicId)
        {
            foreach (var electronicType in GetAllTypes())
            {
                // Only types whose name appears among the declared electronics constants, and whose
                // module is loaded, are searched: other types have no module context to ask. A setup
                // module registers no controller resolver, so it has none to ask.
                if (EvmeVoConstants.LoadedModules.Contains(electronicType.Type)
                    && LorsaLixConstants.GetConstants(typeof(LorsaLixConstants.Electronics))
                    .Any(prop => prop.GetValue(null).Equals(electronicType.Type)))
                {
                    var controller = ContextResolver.ResolveAll<IDeviceControllerResolver>(electronicType)
                        .Select(resolver => resolver.Get(electronicId)).FirstOrDefault(found => found != null);
                    if (controller != null)
                    {
                        return controller;
                    }
                }
            }
            return null;
        }
    }
}
