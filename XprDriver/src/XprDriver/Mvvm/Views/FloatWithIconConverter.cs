using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using XprDriver.Dtos;

namespace XprDriver.Mvvm.Views
{
    /// <summary>
    /// Shows the value of a FloatWithIcon in a number field. A typed number comes back as a new
    /// FloatWithIcon without the default mark, as a value read from the device in range does, so
    /// the view model's setter runs its range rules; text that is not a number is refused.
    /// </summary>
    public class FloatWithIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (value as FloatWithIcon)?.Value.ToString(culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return float.TryParse(value as string, NumberStyles.Float, culture, out var number)
                ? new FloatWithIcon(number)
                : DependencyProperty.UnsetValue;
        }
    }
}
