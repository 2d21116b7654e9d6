using System.Collections.Immutable;
using OptoProduct.Dto;
using Redux;

namespace OptoProduct.Redux.Actions
{
    /// <summary>
    /// The systems of the electronic or product selected now, for the systems toolbox.
    /// </summary>
    public class RefreshSystemsAction : IAction
    {
        public RefreshSystemsAction(ImmutableList<SystemState> systems, ImmutableList<SystemState> otherSystems)
        {
            Systems = systems;
            OtherSystems = otherSystems;
        }

        public ImmutableList<SystemState> Systems { get; }

        public ImmutableList<SystemState> OtherSystems { get; }
    }
}
