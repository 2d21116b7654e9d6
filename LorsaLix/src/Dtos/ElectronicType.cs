namespace LorsaLix.Dtos
{
    /// <summary>
    /// Name of an electronic type as the portfolio table and the module ids spell it, e.g. "MR-E-2".
    /// </summary>
    public class ElectronicType
    {
        public string Type { get; }

        public ElectronicType(string type)
        {
            Type = type;
        }

        public override bool Equals(object obj)
        {
            return obj is ElectronicType other && Equals(Type, other.Type);
        }

        public override int GetHashCode()
        {
            return Type != null ? Type.GetHashCode() : 0;
        }

        public override string ToString()
        {
            return Type;
        }
    }
}
