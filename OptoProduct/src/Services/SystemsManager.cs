using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using EvmeVo.Dtos;
using EvmeVo.Holders;
using EvmeVo.Services;
using GeneralModuleUi.Device;
using LorsaLix.Dtos;
using OptoProduct.Device.Systems;
using OptoProduct.Dto;
using Unity;

namespace OptoProduct.Services
{
    /// <summary>
    /// Lists the systems the portfolio table gives an electronic or product type, in its order, that
    /// the module of the electronic has a widget for, and builds their widgets.
    /// </summary>
    public class SystemsManager : ISystemsManager
    {
        [Dependency]
        public IPlatformContextResolver ContextResolver { private get; set; }

        [Dependency]
        public IPortfolioConfigurationHolder PortfolioConfigurationHolder { private get; set; }

        public IUiDeviceSystem GetSystemUi(ElectronicType electronicType, long systemId)
        {
            return ContextResolver.ResolveAll<IUiDeviceSystem>(electronicType).Single(system => system.Id == systemId);
        }

        public IPlatformSystemUi GetPlatformSystemUi(long systemId)
        {
            return ContextResolver.ResolveAll<IPlatformSystemUi>().Single(system => system.Id == systemId);
        }

        /// <summary>
        /// An electronic alone: all the systems of its type. A product: the main systems of its type.
        /// None when nothing is selected.
        /// </summary>
        public ImmutableList<SystemState> GetSystems(ElectronicItemState electronic, ProductItemState product)
        {
            if (electronic == null)
            {
                return ImmutableList<SystemState>.Empty;
            }

            return GetModuleSystems(electronic.Properties.Type, product == null
                ? PortfolioConfigurationHolder.GetAvailableSystems(electronic.Properties.Type)
                : PortfolioConfigurationHolder.GetMainSystems(product.Properties.Type));
        }

        /// <summary>
        /// A product's other systems, then the platform's systems that the electronic's type has. None
        /// when nothing is selected.
        /// </summary>
        public ImmutableList<SystemState> GetOtherSystems(ElectronicItemState electronic, ProductItemState product)
        {
            if (electronic == null)
            {
                return ImmutableList<SystemState>.Empty;
            }

            var otherSystems = product == null ? ImmutableList<long>.Empty : PortfolioConfigurationHolder.GetOtherSystems(product.Properties.Type);
            return GetModuleSystems(electronic.Properties.Type, otherSystems)
                .AddRange(ContextResolver.ResolveAll<IPlatformSystemUi>().Where(system => system.IsAvailable(electronic.Properties.Type)).Select(system => new SystemState(new EntityId(system.Id, system.Label))));
        }

        private ImmutableList<SystemState> GetModuleSystems(ElectronicType electronicType, IEnumerable<long> systemIds)
        {
            var systems = ContextResolver.ResolveAll<IUiDeviceSystem>(electronicType);
            return systemIds.SelectMany(id => systems.Where(system => system.Id == id))
                .Select(system => new SystemState(new EntityId(system.Id, system.Label)))
                .ToImmutableList();
        }
    }
}
