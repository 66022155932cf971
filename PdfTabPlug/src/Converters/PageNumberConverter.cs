using System;
using System.Windows.Data;

namespace PdfTabPlug.Converters
{
    /// <summary>
    /// Shows a page index as the page number the user reads (index 0 is page 1), and back.
    /// </summary>
    public class PageNumberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return value is int index ? index + 1 : Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return int.TryParse(value as string, out var number) ? number - 1 : Binding.DoNothing;
        }
    }
}
