using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A place in the document: a page and, when the destination gives them, a left and top.
    /// </summary>
    public class PdfDestination
    {
        internal PdfDestination(PdfDocument document, IntPtr handle)
        {
            PageIndex = Pdfium.FPDFDest_GetDestPageIndex(document.Handle, handle);
            if (Pdfium.FPDFDest_GetLocationInPage(handle, out var hasX, out var hasY, out _, out var x, out var y, out _))
            {
                Left = hasX ? x : (float?)null;
                Top = hasY ? y : (float?)null;
            }
        }

        public int PageIndex { get; }

        public float? Left { get; }

        public float? Top { get; }
    }
}
