using System.Collections.Immutable;
using EvmeVo.Dtos;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The setups the add-electronics dialog found.
    /// </summary>
    public class SearchSetupsAction : IAction
    {
        public SearchSetupsAction(ImmutableList<SetupDetailDto> setups)
        {
            Setups = setups;
        }

        public ImmutableList<SetupDetailDto> Setups { get; }
    }
}
