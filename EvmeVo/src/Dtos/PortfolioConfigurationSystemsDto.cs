/*
 * Holds the main and other system ids of one configured electronic or product type. The lists are
 * kept as given.
 */
using System.Collections.Immutable;

namespace EvmeVo.Dtos
{
    public class PortfolioConfigurationSystemsDto
    {
        public PortfolioConfigurationSystemsDto(IImmutableList<long> mainSystems, IImmutableList<long> otherSystems)
        {
            MainSystems = mainSystems;
            OtherSystems = otherSystems;
        }
        public IImmutableList<long> MainSystems { get; }
        public IImmutableList<long> OtherSystems { get; }
    }
}
