/*
 * Holds the current portfolio configuration and answers system-id queries by electronic or product
 * type.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using EvmeVo.Dtos;
using LorsaLix.Device;
using LorsaLix.Dtos;

namespace EvmeVo.Holders
{
    public interface IPortfolioConfigurationHolder
    {
        void UpdateConfiguration(PortfolioConfigurationDto configuration);
        IImmutableList<long> GetAvailableSystems(ElectronicType id);
        IImmutableList<long> GetAvailableSystems(ProductType id);
        IEnumerable<ElectronicType> GetAllElectronicTypes();
        IImmutableList<long> GetMainSystems(ProductType id);
        IImmutableList<long> GetOtherSystems(ProductType id);
    }
}
