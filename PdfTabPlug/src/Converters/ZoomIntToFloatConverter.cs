/*
 * Converts an integer percent zoom to a scale factor and back; for example, 150 becomes 1.5f and
 * 1.5f becomes 150.
 */
using System;
using System.Windows.Data;

namespace PdfTabPlug.Converters
{
    public class ZoomIntToFloatConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int iValue)
            {
                return iValue / (float)100;
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is float fValue)
            {
                // The cast truncates toward zero, so 0.999f gives 99, not 100. Values of other
                // types leave the target untouched through Binding.DoNothing.
                return (int)(fValue * 100); // 0.00f to 0
            }
            return Binding.DoNothing;
        }
    }
}
