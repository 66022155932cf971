/*
 * Maps a bound bool to a Visibility for one-way bindings: true shows the element and false
 * collapses it, so it takes no layout space.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace TorlaVex.AccountPay.Convert;

/// <summary>
/// 定义 列表为空的隔离(默认否)
/// </summary>
public class BoolTrueToVisibleCv : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // A null or non-bool bound value makes this cast throw.
        if ((bool)value)
        {
            return Visibility.Visible;
        }
        return Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
