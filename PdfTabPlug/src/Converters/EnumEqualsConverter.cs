using System;
using System.Windows;
using System.Windows.Data;

namespace PdfTabPlug.Converters
{
    /// <summary>
    /// Whether an enum value is the member named by the parameter, as a bool or a Visibility;
    /// checking a button bound this way sets that member.
    /// </summary>
    public class EnumEqualsConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var equals = value != null && value.ToString() == parameter?.ToString();
            if (targetType == typeof(Visibility))
                return equals ? Visibility.Visible : Visibility.Collapsed;

            return equals;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool isChecked && isChecked)
                return Enum.Parse(targetType, parameter.ToString());

            return Binding.DoNothing;
        }
    }
}
