/*
 * A versioned portfolio configuration that maps electronic types and product types to their main
 * and other system id lists.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using LorsaLix.Dtos;

namespace EvmeVo.Dtos
{
    public class PortfolioConfigurationDto
    {
        public int Version { get; }
        public ImmutableDictionary<ElectronicType, PortfolioConfigurationSystemsDto> ElectronicsConfiguration { get; }
        public ImmutableDictionary<ProductType, PortfolioConfigurationSystemsDto> ProductConfiguration { get; }

        public PortfolioConfigurationDto(int version,
            IDictionary<ElectronicType, PortfolioConfigurationSystemsDto> electronicsConfiguration,
            IDictionary<ProductType, PortfolioConfigurationSystemsDto> productConfiguration)
        {
            Version = version;
            // ToImmutableDictionary takes a snapshot, so later changes to the dictionaries passed
            // in do not show through these properties.
            ElectronicsConfiguration = electronicsConfiguration.ToImmutableDictionary();
            ProductConfiguration = productConfiguration.ToImmutableDictionary();
        }
    }
}
