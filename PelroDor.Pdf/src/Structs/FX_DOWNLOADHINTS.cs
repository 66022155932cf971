using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Receives the file sections to download (public pdfium's FX_DOWNLOADHINTS layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FX_DOWNLOADHINTS
    {
        public int version;
        public IntPtr AddSegment;
    }
}
