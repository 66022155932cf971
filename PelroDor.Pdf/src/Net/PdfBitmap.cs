/*
 * Owns a pdfium bitmap with pdfium-allocated pixels and hands out a managed copy of them, cached
 * until Dispose. Dispose frees the copy and then the native bitmap; a second call does nothing,
 * because both fields are cleared.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A pdfium bitmap, white when created.
    /// </summary>
    public class PdfBitmap : IDisposable
    {
        #region 字段

        private Bitmap _image;

        #endregion

        #region 属性

        public IntPtr Handle { get; private set; }

        public int Width { get; }

        public int Height { get; }

        public BitmapFormats Format { get; }

        /// <summary>
        /// A copy of the pixels as a System.Drawing image, taken on first use.
        /// </summary>
        public Image Image
        {
            get
            {
                // Once made, the copy is reused, so later changes to the native pixels do not
                // reach it.
                if (_image != null)
                    return _image;
                PixelFormat format;
                switch (Format)
                {
                    case BitmapFormats.FXDIB_Rgb:
                        format = PixelFormat.Format24bppRgb;
                        break;
                    case BitmapFormats.FXDIB_Rgb32:
                        format = PixelFormat.Format32bppRgb;
                        break;
                    case BitmapFormats.FXDIB_Argb:
                        format = PixelFormat.Format32bppArgb;
                        break;
                    // FXDIB_8bppMask and FXDIB_Invalid have no matching pixel format, so reading
                    // Image throws for them.
                    default:
                        throw new NotSupportedException("No System.Drawing image for " + Format + ".");
                }
                // view wraps pdfium's buffer in place, with pdfium's stride; new Bitmap(view)
                // copies the pixels, so _image stays valid after the native bitmap is destroyed.
                using (var view = new Bitmap(Width, Height, Pdfium.FPDFBitmap_GetStride(Handle), format, Pdfium.FPDFBitmap_GetBuffer(Handle)))
                {
                    _image = new Bitmap(view);
                }
                return _image;
            }
        }

        #endregion

        #region 构造方法

        public PdfBitmap(int width, int height, BitmapFormats format)
        {
            // With IntPtr.Zero as buffer pdfium allocates and owns the pixel memory, and ignores
            // the stride argument.
            Handle = Pdfium.FPDFBitmap_CreateEx(width, height, format, IntPtr.Zero, 0);
            if (Handle == IntPtr.Zero)
                throw new OutOfMemoryException("pdfium could not create a " + width + "x" + height + " bitmap.");
            Width = width;
            Height = height;
            Format = format;
            // unchecked turns 0xFFFFFFFF, above int.MaxValue, into -1; as ARGB it is opaque white
            // over the whole bitmap.
            Pdfium.FPDFBitmap_FillRect(Handle, 0, 0, width, height, unchecked((int)0xFFFFFFFF));
        }

        #endregion

        #region 方法

        public void Dispose()
        {
            _image?.Dispose();
            _image = null;
            if (Handle == IntPtr.Zero)
                return;
            Pdfium.FPDFBitmap_Destroy(Handle);
            Handle = IntPtr.Zero;
        }

        #endregion
    }
}
