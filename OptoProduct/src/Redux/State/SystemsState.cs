using System.Collections.Immutable;
using OptoProduct.Dto;

namespace OptoProduct.Redux.State
{
    /// <summary>
    /// The systems toolbox: the systems of the selected electronic or product, the other systems
    /// offered with them, and whether the toolbox is expanded.
    /// </summary>
    public class SystemsState
    {
        public SystemsState(ImmutableList<SystemState> systems, ImmutableList<SystemState> otherSystems, bool expanded)
        {
            Systems = systems;
            OtherSystems = otherSystems;
            Expanded = expanded;
        }

        public ImmutableList<SystemState> Systems { get; }

        public ImmutableList<SystemState> OtherSystems { get; }

        public bool Expanded { get; }
    }
}
