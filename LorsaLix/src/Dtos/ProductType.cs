namespace LorsaLix.Dtos
{
    /// <summary>
    /// Name of a product type as the portfolio table spells it, e.g. "MR-15-30".
    /// </summary>
    public class ProductType
    {
        public string Type { get; }

        public ProductType(string type)
        {
            Type = type;
        }

        public override bool Equals(object obj)
        {
            return obj is ProductType other && Equals(Type, other.Type);
        }

        public override int GetHashCode()
        {
            return Type != null ? Type.GetHashCode() : 0;
        }
    }
}
