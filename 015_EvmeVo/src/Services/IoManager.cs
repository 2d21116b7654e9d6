using System.Collections.Generic;
using System.Linq;
using EvmeVo.Holders;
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
        public IPlatformContextResolver ContextResolver1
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
        /// Returns the first controller any known electronics type can give for this id, or null.
        /// </summary>
        protected IDeviceController GetController(EntityId electronicId)
        {
            foreach (var electronicType in GetAllTypes())
            {
                // Only types whose name appears among the declared electronics constants are
                // searched; other configured types are skipped.
                if (LorsaLixConstants.GetConstants(typeof(LorsaLixConstants.Electronics))
                    .Any(prop => prop.GetValue(null).Equals(electronicType.Type)))
                {
                    var controller = GetResolver(electronicType).Get(electronicId);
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
