using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Receives a saved document block by block (public pdfium's FPDF_FILEWRITE layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FPDF_FILEWRITE
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int WriteBlockCallback(IntPtr pThis, IntPtr pData, UIntPtr size);

        public int version = 1;
        public WriteBlockCallback WriteBlock;
    }
}
