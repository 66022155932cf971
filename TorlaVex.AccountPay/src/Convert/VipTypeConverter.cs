/*
 * Turns a VipType into a localized label for display by looking up a fixed LanguageHelper key for
 * each of the four handled types.
 */
using Torlavex.Models.App;
using TorlaVex.Config;
using System;
using System.Globalization;
using System.Windows.Data;

namespace TorlaVex.AccountPay.Convert;

public class VipTypeConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null, and any VipType without a case below, fall through to an empty string, so the
        // bound text shows nothing.
        if (value != null)
        {
            // The unboxing cast throws if the value is non-null but not a VipType.
            switch ((VipType)value)
            {
                case VipType.Forever:
                    return LanguageHelper.GetValue("VIPpermanent");
                case VipType.Year:
                    return LanguageHelper.GetValue("VIPone_year");
                case VipType.Season:
                    return LanguageHelper.GetValue("VIPthree_month");
                case VipType.Month:
                    return LanguageHelper.GetValue("VIPone_month");
            }
        }
        return "";
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
