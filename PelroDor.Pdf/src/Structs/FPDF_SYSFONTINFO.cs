using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// System font callbacks (public pdfium's FPDF_SYSFONTINFO layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FPDF_SYSFONTINFO
    {
        /// <summary>
        /// pdfium reads the callbacks in this order; an unset one stays IntPtr.Zero.
        /// </summary>
        public int version;
        public IntPtr Release;
        public IntPtr EnumFonts;
        public IntPtr MapFont;
        public IntPtr GetFont;
        public IntPtr GetFontData;
        public IntPtr GetFaceName;
        public IntPtr GetFontCharset;
        public IntPtr DeleteFont;
    }
}
