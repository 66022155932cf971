using System;
using System.Windows;
using System.Windows.Media.Imaging;

namespace CamoryUI
{
    /// <summary>
    /// Shared UI helpers: language strings, message boxes and loading of XAML and images.
    /// </summary>
    public static class CUI
    {
        #region 方法
        /// <summary>
        /// The string for the key from the application's merged language dictionaries; the key itself
        /// when there is none.
        /// </summary>
        public static string GetLang(this string key)
        {
            return Application.Current?.TryFindResource(key) as string ?? key;
        }

        public static MessageBoxResult ShowMessageBox(string message) => Show(message, MessageBoxImage.Information);

        public static MessageBoxResult ShowNoticeMessageBox(string message) => Show(message, MessageBoxImage.Information);

        public static MessageBoxResult ShowWarningMessageBox(string message) => Show(message, MessageBoxImage.Warning);

        public static MessageBoxResult ShowErrorMessageBox(string message) => Show(message, MessageBoxImage.Error);

        private static MessageBoxResult Show(string message, MessageBoxImage icon)
        {
            return MessageBox.Show(message, GetLang("L_Msg_Title"), MessageBoxButton.OK, icon);
        }

        public static T LoadXaml<T>(string uri)
        {
            return (T)Application.LoadComponent(new Uri(uri, UriKind.Relative));
        }

        /// <summary>
        /// Decodes the image file at most size pixels wide, releasing the file at once.
        /// </summary>
        public static BitmapSource LoadImage(string path, int size)
        {
            var bmp = new BitmapImage();
            bmp.BeginInit();
            bmp.UriSource = new Uri(path, UriKind.RelativeOrAbsolute);
            bmp.CacheOption = BitmapCacheOption.OnLoad;
            bmp.DecodePixelWidth = size;
            bmp.EndInit();
            bmp.Freeze();
            return bmp;
        }
        #endregion
    }
}
