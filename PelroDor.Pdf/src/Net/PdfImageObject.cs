using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// An image of a page's content.
    /// </summary>
    public class PdfImageObject : PdfPageObject
    {
        internal PdfImageObject(IntPtr handle)
            : base(handle)
        {
        }
    }
}
