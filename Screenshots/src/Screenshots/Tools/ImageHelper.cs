using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Screenshots.Tools {
    public static class ImageHelper {

        private static readonly Guid BmpGuid = new Guid("{b96b3cab-0728-11d3-9d7b-0000f81ef32e}");

        /// <summary>
        /// 复制到剪切板
        /// </summary>
        /// <param name="bitmapSource"></param>
        public static void CopyToClipboard(this BitmapSource bitmapSource) {
            Clipboard.SetImage(bitmapSource);
        }

        public static BitmapSource DrawPictures(this BitmapSource[] images) {
            // An empty array returns null rather than a blank bitmap.
            if (images.Length.Equals(0)) return null;
            // The first image sets the canvas pixel size and DPI; parts of later images outside it
            // are cut off. Width and Height are in DIPs, so above 96 DPI they are fewer than its pixels.
            var targetBitmap = new RenderTargetBitmap(images[0].PixelWidth, images[0].PixelHeight, images[0].DpiX, images[0].DpiY, PixelFormats.Default);
            DrawingVisual drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen()) {
                // Each image is drawn over the previous ones, so array order runs bottom layer to
                // top.
                foreach (var image in images)
                    drawingContext.DrawImage(image, new Rect(0, 0, image.Width, image.Height));
            }

            targetBitmap.Render(drawingVisual);
            return targetBitmap;
        }

        /// <summary>
        /// Visual转换为RenderTargetBitmap
        /// </summary>
        /// <param name="visual"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="dpiX"></param>
        /// <param name="dpiY"></param>
        /// <returns></returns>
        public static RenderTargetBitmap GenerateImage(this Visual visual, int width, int height, int dpiX = 96,   int dpiY = 96) {
            var result = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);
            result.Render(visual);
            return result;
        }

        /// <summary>
        /// Visual转换为RenderTargetBitmap
        /// </summary>
        /// <param name="visual"></param>
        /// <returns></returns>
        public static RenderTargetBitmap GenerateImage(this Visual visual)
        {
            var source = PresentationSource.FromVisual(visual);
            double dpiX = 96.0, dpiY = 96.0;
            // A visual not shown in any window keeps 96 DPI.
            if (source != null && source.CompositionTarget != null)
            {
                // M11 and M22 are the DIP-to-pixel scale; at 150% scaling, 96 * 1.5 = 144 DPI.
                dpiX = 96.0 * source.CompositionTarget.TransformToDevice.M11;
                dpiY = 96.0 * source.CompositionTarget.TransformToDevice.M22;
            }
            var size = VisualTreeHelper.GetDescendantBounds(visual);

            // A 200-unit-wide visual at 144 DPI becomes 300 pixels; fractions are truncated.
            int width = (int)(size.Width * dpiX / 96.0);
            int height = (int)(size.Height * dpiY / 96.0);
            var result = new RenderTargetBitmap(width, height, dpiX, dpiY, PixelFormats.Pbgra32);
            result.Render(visual);
            return result;
        }
    }
}
