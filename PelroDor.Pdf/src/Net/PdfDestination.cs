using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A place in the document: a page and, when the destination gives them, a left and top.
    /// </summary>
    public class PdfDestination
    {
        private readonly PdfDocument _document;
        private readonly IntPtr _handle;

        internal PdfDestination(PdfDocument document, IntPtr handle)
        {
            _document = document;
            _handle = handle;
            if (Pdfium.FPDFDest_GetLocationInPage(handle, out var hasX, out var hasY, out _, out var x, out var y, out _))
            {
                Left = hasX ? x : (float?)null;
                Top = hasY ? y : (float?)null;
            }
        }

        /// <summary>
        /// Asked from pdfium each time, so it follows inserted and deleted pages (-1 when the page is gone).
        /// </summary>
        public int PageIndex => Pdfium.FPDFDest_GetDestPageIndex(_document.Handle, _handle);

        public float? Left { get; }

        public float? Top { get; }
    }
}
