using CamoryUI;
using System;
using System.Windows.Data;

namespace PdfTabPlug.Converters
{
    /// <summary>
    /// Shows the language text of a key the view model holds.
    /// </summary>
    public class LangKeyConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return (value as string)?.GetLang();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
