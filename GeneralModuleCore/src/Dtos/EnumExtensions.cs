using System;
using System.ComponentModel;

namespace GeneralModuleCore.Dtos
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The [Description] text of an enum member, or the member's name when it has none. Register
        /// enums use it to say whether a register holds a "float" or an "int".
        /// </summary>
        public static string ToDescriptionString(this Enum value)
        {
            var attributes = (DescriptionAttribute[]) value.GetType().GetField(value.ToString())
                .GetCustomAttributes(typeof(DescriptionAttribute), false);
            return attributes.Length > 0 ? attributes[0].Description : value.ToString();
        }
    }
}
