/*
 * Binding converter that negates a bool in both directions, so a control can be bound two-way to
 * the opposite of a property. Any non-bool value returns Binding.DoNothing, leaving the other side
 * unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace PdfPrint.Converters
{
    public class BoolReverseConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool checkedState)
            {
                return !checkedState;
            }
            return Binding.DoNothing;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool checkedState)
            {
                return !checkedState;
            }
            return Binding.DoNothing;
        }
    }
}
