/*
 * A value key for one product: equal when both type and serial number match, null matching null,
 * so lists and dictionaries find it by content.
 */
namespace LorsaLix.Dtos
{
    /// <summary>
    /// What identifies one product (lens, mirror, actuator): its type and its serial number.
    /// </summary>
    public class ProductProperties
    {
        public ProductType Type { get; }

        public string SerialNumber { get; }

        public ProductProperties(ProductType type, string serialNumber)
        {
            Type = type;
            SerialNumber = serialNumber;
        }

        public override bool Equals(object obj)
        {
            return obj is ProductProperties other && Equals(Type, other.Type) && Equals(SerialNumber, other.SerialNumber);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiply by 397 wrap on overflow rather than throw, even in a
            // checked build.
            unchecked
            {
                return ((Type != null ? Type.GetHashCode() : 0) * 397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
            }
        }
    }
}
