using System.Drawing;
using System.Drawing.Imaging;

namespace Screenshots.Tools.Helper
{
    public static class ScreenHelper
    {
        /// <summary>
        /// Copies the given screen area, in screen pixels, into a new bitmap of its size.
        /// </summary>
        public static Bitmap CaptureInternal(Rectangle rectangle)
        {
            var bitmap = new Bitmap(rectangle.Width, rectangle.Height, PixelFormat.Format32bppArgb);
            using (var graphics = Graphics.FromImage(bitmap))
            {
                graphics.CopyFromScreen(rectangle.Left, rectangle.Top, 0, 0, rectangle.Size, CopyPixelOperation.SourceCopy);
            }
            return bitmap;
        }
    }
}
