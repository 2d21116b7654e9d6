namespace LorsaLix.Dtos
{
    /// <summary>
    /// Identity of an electronic, product or setup. Equality uses the numeric id alone, so a
    /// renamed entity is still the same key.
    /// </summary>
    public class EntityId : AbstractCopy<EntityId>
    {
        public long Id { get; }

        public string Name { get; set; }

        public EntityId(long id, string name)
        {
            Id = id;
            Name = name;
        }

        public override bool Equals(object obj)
        {
            return obj is EntityId other && Id == other.Id;
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        public override string ToString()
        {
            return $"{Name} ({Id})";
        }
    }
}
