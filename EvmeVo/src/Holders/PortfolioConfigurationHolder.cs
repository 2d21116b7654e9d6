/*
 * Keeps the current portfolio configuration and answers which system ids belong to an electronic
 * type or product type. UpdateConfiguration must run first: the system lookups throw
 * ActivationException while no configuration is set. A null or unknown type yields an empty list
 * rather than an error.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using CommonServiceLocator;
using EvmeVo.Dtos;
using LorsaLix.Dtos;

namespace EvmeVo.Holders
{
    public class PortfolioConfigurationHolder : IPortfolioConfigurationHolder
    {
        private PortfolioConfigurationDto _configuration;

        public void UpdateConfiguration(PortfolioConfigurationDto configuration)
        {
            _configuration = configuration;
        }

        public IImmutableList<long> GetAvailableSystems(ElectronicType id)
        {
            AssertInitialization();

            if (id == null || !_configuration.ElectronicsConfiguration.ContainsKey(id))
            {
                return ImmutableList<long>.Empty;
            }

            // Union keeps the main systems first and drops duplicates: for MR-E-2, main 1, 2, 3, 5
            // and other 0x0D give five ids.
            return _configuration.ElectronicsConfiguration[id].MainSystems
                .Union(_configuration.ElectronicsConfiguration[id].OtherSystems).ToImmutableList();
        }
        
        private void AssertInitialization()
        {
            if (_configuration == null)
            {
                throw new ActivationException("Device's configurations are not available!");
            }
        }

        /// <summary>
        /// Built from the two lookups below, so both the missing-configuration check and the
        /// unknown-type check apply. A type with only other systems, such as MR-15-30, still yields
        /// its ids here.
        /// </summary>
        public IImmutableList<long> GetAvailableSystems(ProductType id)
        {
            return GetMainSystems(id).Union(GetOtherSystems(id)).ToImmutableList();
        }

        public IImmutableList<long> GetMainSystems(ProductType id)
        {
            AssertInitialization();
                
            if (id == null || !_configuration.ProductConfiguration.ContainsKey(id))
            {
                return ImmutableList<long>.Empty;
            }

            // The stored list is returned as is; because it is immutable, callers cannot change
            // the configuration through it.
            return _configuration.ProductConfiguration[id].MainSystems;
        }

        public IImmutableList<long> GetOtherSystems(ProductType id)
        {
            AssertInitialization();
                
            if (id == null || !_configuration.ProductConfiguration.ContainsKey(id))
            {
                return ImmutableList<long>.Empty;
            }

            return _configuration.ProductConfiguration[id].OtherSystems;
        }

        public IEnumerable<ElectronicType> GetAllElectronicTypes()
        {
            return _configuration.ElectronicsConfiguration.Keys;
        }
    }
}
