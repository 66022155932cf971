using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// An outline item with its children.
    /// </summary>
    public class PdfBookmark
    {
        internal PdfBookmark(PdfDocument document, IntPtr handle)
        {
            Title = Pdfium.FPDFBookmark_GetTitle(handle);
            var dest = Pdfium.FPDFBookmark_GetDest(document.Handle, handle);
            if (dest == IntPtr.Zero)
            {
                // A GoTo action holds the destination instead.
                var action = Pdfium.FPDFBookmark_GetAction(handle);
                if (action != IntPtr.Zero)
                    dest = Pdfium.FPDFAction_GetDest(document.Handle, action);
            }
            Destination = new PdfDestination(document, dest);
            Childs = PdfBookmarkCollection.Load(document, handle);
        }

        public string Title { get; }

        /// <summary>
        /// Never null: for an item that goes nowhere in the document, page index -1 and no left or top.
        /// </summary>
        public PdfDestination Destination { get; }

        public PdfBookmarkCollection Childs { get; }
    }
}
