using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A form XObject of a page's content; its objects are placed through its Matrix.
    /// </summary>
    public class PdfFormObject : PdfPageObject
    {
        internal PdfFormObject(IntPtr handle)
            : base(handle)
        {
        }
    }
}
