/*
 * A value key for one electronic: two instances are equal when both type and serial number match,
 * with null matching null, so it works as a dictionary or set key.
 */
namespace LorsaLix.Dtos
{
    /// <summary>
    /// What identifies one electronic unit: its type and its serial number.
    /// </summary>
    public class ElectronicProperties
    {
        public ElectronicType Type { get; }

        public string SerialNumber { get; }

        public ElectronicProperties(ElectronicType type, string serialNumber)
        {
            Type = type;
            SerialNumber = serialNumber;
        }

        public override bool Equals(object obj)
        {
            return obj is ElectronicProperties other && Equals(Type, other.Type) && Equals(SerialNumber, other.SerialNumber);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // A null part hashes as 0; e.g. a null Type with serial "A" gives 0 * 397 ^
                // hash("A").
                return ((Type != null ? Type.GetHashCode() : 0) * 397) ^ (SerialNumber != null ? SerialNumber.GetHashCode() : 0);
            }
        }
    }
}
