using System;
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace TorlaVex.Tool.Utils
{
    /// <summary>
    /// Images for binding.
    /// </summary>
    public static class ImageSourceHelper
    {
        #region 方法
        /// <summary>
        /// The image at the URI (a pack URI or a file path), loaded at once.
        /// </summary>
        public static ImageSource GetBitImageSource(string uri)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.UriSource = new Uri(uri, UriKind.RelativeOrAbsolute);
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.EndInit();
            image.Freeze();
            return image;
        }

        /// <summary>
        /// The image held as Base64 data.
        /// </summary>
        public static ImageSource Base64ToImageSource(string base64)
        {
            using (var stream = new MemoryStream(Convert.FromBase64String(base64)))
            {
                var image = new BitmapImage();
                image.BeginInit();
                image.StreamSource = stream;
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.EndInit();
                image.Freeze();
                return image;
            }
        }
        #endregion
    }
}
