using System;
using System.Globalization;
using System.Windows.Data;

namespace PdfPrint.Converters
{
    /// <summary>
    /// Binds a RadioButton to one enum value given as the converter parameter.
    /// </summary>
    internal class Enum2BoolConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = (value is Enum) && (parameter is Enum) && value.Equals(parameter); // 判断view model 中的值value是否等于 view中配置的枚举值，将 bool 送到 control 中最终结果是 RadioButton.IsChecked
            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 点击RadioButton 时被触发，如果为true 即说明用户有操作（如果 button 没有相关IsChecked绑定自然也会触发）
            if ((value is bool result) && result)
            {
                return parameter; // 确保切换时 value 是我们想要得值
            }

            // An unchecked button leaves the source alone, so only the newly checked button writes
            // its value.
            return Binding.DoNothing;
        }
    }
}
