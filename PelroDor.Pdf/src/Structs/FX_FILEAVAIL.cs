using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Tells whether a part of the file is available (public pdfium's FX_FILEAVAIL layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FX_FILEAVAIL
    {
        public int version;
        public IntPtr IsDataAvail;
    }
}
