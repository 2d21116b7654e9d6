using System.Collections.Immutable;
using EvmeVo.Dtos;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The connected electronics, each with its last polled state, and the selected one (null when
    /// none is).
    /// </summary>
    public class ElectronicsState
    {
        public ElectronicsState(ImmutableList<ElectronicToolboxItem> list, ElectronicItemState selected)
        {
            List = list;
            Selected = selected;
        }

        public ImmutableList<ElectronicToolboxItem> List { get; }

        public ElectronicItemState Selected { get; }
    }
}
