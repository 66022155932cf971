using System;
using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// Custom file access (public pdfium's FPDF_FILEACCESS layout). The C type of the length and
    /// positions is unsigned long: pointer-sized on Linux.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FPDF_FILEACCESS
    {
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int GetBlockCallback(IntPtr param, UIntPtr position, IntPtr pBuf, UIntPtr size);

        public UIntPtr m_FileLen;
        public GetBlockCallback m_GetBlock;
        public IntPtr m_Param;
    }
}
