// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using System;
using System.Drawing.Imaging;
using PixelFormat = System.Drawing.Imaging.PixelFormat;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelroDor.Pdf.Wpf.Extensions
{
    public static class PdfPageExtensions
    {
        /// <summary>
        /// The page drawn with its annotations on white, width pixels wide at the page's aspect.
        /// </summary>
        public static BitmapSource RenderImage(this PdfPage page, int width)
        {
            var height = page.Width > 0 ? (int)Math.Round(width * page.Height / page.Width) : width;
            return page.RenderImage(width, Math.Max(1, height));
        }

        public static BitmapSource RenderImage(this PdfPage page, int width, int height)
        {
            using (var bitmap = new System.Drawing.Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                using (var g = System.Drawing.Graphics.FromImage(bitmap))
                {
                    g.Clear(System.Drawing.Color.White);
                    page.Render(g, 0, 0, width, height, PageRotate.Normal, RenderFlags.FPDF_ANNOT);
                }

                var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    var source = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, data.Scan0, data.Stride * height, data.Stride);
                    source.Freeze();
                    return source;
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
        }
    }
}
