using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Asks whether a progressive job should pause (public pdfium's IFSDK_PAUSE layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class IFSDK_PAUSE
    {
        public int version;
        public IntPtr NeedToPauseNow;
        public IntPtr user;
    }
}
