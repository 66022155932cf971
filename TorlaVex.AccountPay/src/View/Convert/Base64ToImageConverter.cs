/*
 * Turns a boolean binding value into an avatar image for WPF. When the value is true, the
 * Microsoft Store and Windows 7 package channels get the bundled header image. Every other channel
 * uses the current user's Avatar string, which goes to ImageSourceHelper.Base64ToImageSource, and
 * falls back to the bundled image when that string is empty. A false value also gets the bundled
 * image. ConvertBack is not supported, so the binding can only run one way.
 */
using Torlavex.AppBase;
using TorlaVex.Config;
using TorlaVex.Tool.Utils;
using System;
using System.Windows;
using System.Windows.Data;


namespace TorlaVex.AccountPay.View.Convert
{
    public class Base64ToImageConverter : IValueConverter
    {
        /// <summary>
        /// convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The binding must supply a boxed bool here: a null value or any other type throws
            // when it is cast.
            if ((bool)value)
            {
                // These three channels never show the account avatar, even when the user has one.
                switch (AccountConfig.PackageChannel)
                {
                    case Torlavex.Models.App.PublishPlatform.MicrosoftStore:
                    case Torlavex.Models.App.PublishPlatform.Windows7:
                    case Torlavex.Models.App.PublishPlatform.MicrosoftStoreWin7:
                        return ImageSourceHelper.GetBitImageSource($@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/UserInfo/header.png");
                    default:
                        // A null or empty Avatar falls back to the bundled header image.
                        if (string.IsNullOrEmpty(AppManager.Current.Account.User.Avatar))
                        {
                            return ImageSourceHelper.GetBitImageSource($@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/UserInfo/header.png");
                        }
                        else {
                            return ImageSourceHelper.Base64ToImageSource(AppManager.Current.Account.User.Avatar);
                        }
                }
              
               
            }
            else
            {
                return ImageSourceHelper.GetBitImageSource($@"pack://application:,,,/TorlaVex.AccountPay;component/Resource/Image/UserInfo/header.png");
            }
        }

        /// <summary>
        /// convert value
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        /// <exception cref="NotSupportedException"></exception>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Converting an image back to a bool has no meaning here, so two-way bindings fail.
            throw new NotSupportedException();
        }
    }
}
