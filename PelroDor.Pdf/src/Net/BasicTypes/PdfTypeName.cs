using System;

namespace PelroDor.Pdf.Net.BasicTypes
{
    /// <summary>
    /// A PDF name object.
    /// </summary>
    public class PdfTypeName : PdfTypeBase
    {
        public PdfTypeName(IntPtr handle)
            : base(handle)
        {
        }

        public string Value => Pdfium.FPDFOBJ_GetString(Handle);
    }
}
