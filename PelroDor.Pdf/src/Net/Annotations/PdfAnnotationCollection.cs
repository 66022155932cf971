/*
 * Mirrors a page's annotations as wrappers in a list filled once at construction, asking pdfium
 * for each index in turn, so list position i is pdfium's annotation i. AddTextMarkup appends a new
 * annotation, RemoveAt drops one from both list and page, and Close closes every handle still
 * open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf.Net.Annotations
{
    /// <summary>
    /// The annotations of a page, in the page's order.
    /// </summary>
    public class PdfAnnotationCollection : IEnumerable<PdfAnnotation>
    {
        #region 字段

        private readonly PdfPage _page;
        private readonly List<PdfAnnotation> _items = new List<PdfAnnotation>();

        #endregion

        #region 属性

        public int Count => _items.Count;

        public PdfAnnotation this[int index] => _items[index];

        #endregion

        #region 构造方法

        internal PdfAnnotationCollection(PdfPage page)
        {
            _page = page;
            var count = Pdfium.FPDFPage_GetAnnotCount(page.Handle);
            for (int i = 0; i < count; i++)
                _items.Add(PdfAnnotation.Create(page, Pdfium.FPDFPage_GetAnnot(page.Handle, i)));
        }

        #endregion

        #region 方法

        public int IndexOf(PdfAnnotation annotation) => _items.IndexOf(annotation);

        /// <summary>
        /// Adds a highlight, underline, squiggly or strike-out over the given text rectangles,
        /// printed with the page.
        /// </summary>
        public PdfTextMarkupAnnotation AddTextMarkup(AnnotationTypes subtype, FS_RECTF[] rects, Color color)
        {
            var handle = Pdfium.FPDFPage_CreateAnnot(_page.Handle, subtype);
            if (handle == IntPtr.Zero)
                throw new NotSupportedException("pdfium cannot create a " + subtype + " annotation.");
            // rects needs at least one rectangle; bounds starts at the first and widens to the
            // union, e.g. (10,20,50,30) and (40,5,90,25) as left, bottom, right, top give
            // (10,5,90,30).
            var bounds = rects[0];
            foreach (var rect in rects)
            {
                // Each rectangle is appended as one quadrilateral of attachment points, the areas
                // the markup covers.
                Pdfium.FPDFAnnot_AppendAttachmentPoints(handle, new FS_QUADPOINTSF(rect));
                bounds.left = Math.Min(bounds.left, rect.left);
                bounds.bottom = Math.Min(bounds.bottom, rect.bottom);
                bounds.right = Math.Max(bounds.right, rect.right);
                bounds.top = Math.Max(bounds.top, rect.top);
            }
            Pdfium.FPDFAnnot_SetRect(handle, bounds);
            // Colour type 0 is the annotation's own colour, the one PdfAnnotation.Color reads
            // back.
            Pdfium.FPDFAnnot_SetColor(handle, 0, color.R, color.G, color.B, color.A);
            Pdfium.FPDFAnnot_SetFlags(handle, AnnotationFlags.Print);
            var annotation = new PdfTextMarkupAnnotation(_page, handle);
            _items.Add(annotation);
            return annotation;
        }

        /// <summary>
        /// Removes the annotation at index from the page.
        /// </summary>
        public void RemoveAt(int index)
        {
            var annotation = _items[index];
            // The handle is closed and zeroed before pdfium removes index, and the list entry goes
            // too, so later annotations shift down one index on both sides.
            Pdfium.FPDFPage_CloseAnnot(annotation.Handle);
            annotation.Handle = IntPtr.Zero;
            _items.RemoveAt(index);
            if (!Pdfium.FPDFPage_RemoveAnnot(_page.Handle, index))
                throw new InvalidOperationException("pdfium could not remove annotation " + index + ".");
        }

        public IEnumerator<PdfAnnotation> GetEnumerator() => _items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        /// <summary>
        /// Only handles are closed; the list stays, so Count and the indexer still work afterwards.
        /// </summary>
        internal void Close()
        {
            foreach (var annotation in _items)
            {
                // Skips handles already zeroed, so an annotation closed before is not closed
                // twice.
                if (annotation.Handle != IntPtr.Zero)
                    Pdfium.FPDFPage_CloseAnnot(annotation.Handle);
                annotation.Handle = IntPtr.Zero;
            }
        }

        #endregion
    }
}
