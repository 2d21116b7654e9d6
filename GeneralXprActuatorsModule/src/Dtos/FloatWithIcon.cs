/*
 * Pairs a float value with a flag for showing its icon; the flag is false unless given.
 */
namespace GeneralXprActuatorsModule.Dtos
{
    public class FloatWithIcon
    {
        public FloatWithIcon(float value, bool isIconVisible = false)
        {
            Value = value;
            IsIconVisible = isIconVisible;
        }

        public float Value { get; set; }
        public bool IsIconVisible { get; set; }
    }
}
