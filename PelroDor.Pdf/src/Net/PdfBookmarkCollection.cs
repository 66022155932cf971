using System;
using System.Collections.Generic;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// The items of one outline level.
    /// </summary>
    public class PdfBookmarkCollection : List<PdfBookmark>
    {
        /// <summary>
        /// The children of parent (the top level for zero).
        /// </summary>
        internal static PdfBookmarkCollection Load(PdfDocument document, IntPtr parent)
        {
            var items = new PdfBookmarkCollection();
            // Outlines can loop; each item is read once.
            var seen = new HashSet<IntPtr>();
            for (var child = Pdfium.FPDFBookmark_GetFirstChild(document.Handle, parent); child != IntPtr.Zero && seen.Add(child); child = Pdfium.FPDFBookmark_GetNextSibling(document.Handle, child))
                items.Add(new PdfBookmark(document, child));
            return items;
        }
    }
}
