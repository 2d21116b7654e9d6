using LorsaLix.Dtos;

namespace OptoProduct.Dto
{
    /// <summary>
    /// A system listed in the systems toolbox: its system id and the name its widget shows.
    /// </summary>
    public class SystemState
    {
        public SystemState(EntityId id)
        {
            Id = id;
        }

        public EntityId Id { get; }
    }
}
