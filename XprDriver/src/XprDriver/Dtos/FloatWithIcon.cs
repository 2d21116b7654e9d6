/*
 * Pairs a float value with a flag saying whether an icon is shown beside it.
 */
namespace XprDriver.Dtos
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
