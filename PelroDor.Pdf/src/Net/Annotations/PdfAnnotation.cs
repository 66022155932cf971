/*
 * Wraps a pdfium annotation handle; Subtype, Flags, Color and Rectangle each call pdfium on every
 * access, so nothing is cached. Create reads the subtype once and returns a
 * PdfTextMarkupAnnotation for highlight, underline, squiggly and strike-out, and a plain
 * PdfAnnotation for any other.
 */
using System;
using System.Drawing;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf.Net.Annotations
{
    /// <summary>
    /// An annotation of a page.
    /// </summary>
    public class PdfAnnotation
    {
        internal PdfAnnotation(PdfPage page, IntPtr handle)
        {
            Page = page;
            Handle = handle;
        }

        public PdfPage Page { get; }

        /// <summary>
        /// PdfAnnotationCollection sets this to IntPtr.Zero when it closes or removes the
        /// annotation; property reads after that pass the zero handle to pdfium.
        /// </summary>
        public IntPtr Handle { get; internal set; }

        public AnnotationTypes Subtype => Pdfium.FPDFAnnot_GetSubtype(Handle);

        public AnnotationFlags Flags
        {
            // The flags are a bit set, so read, OR in a flag and assign back to keep the rest;
            // assigning one flag alone clears all others.
            get { return Pdfium.FPDFAnnot_GetFlags(Handle); }
            set { Pdfium.FPDFAnnot_SetFlags(Handle, value); }
        }

        /// <summary>
        /// The annotation's colour; Color.Empty when it has none.
        /// </summary>
        public Color Color => Pdfium.FPDFAnnot_GetColor(Handle, 0, out var r, out var g, out var b, out var a)
            ? Color.FromArgb((int)a, (int)r, (int)g, (int)b)
            : Color.Empty;

        /// <summary>
        /// The annotation's rectangle in page space.
        /// </summary>
        public FS_RECTF Rectangle
        {
            get
            {
                Pdfium.FPDFAnnot_GetRect(Handle, out var rect);
                return rect;
            }
        }

        internal static PdfAnnotation Create(PdfPage page, IntPtr handle)
        {
            switch (Pdfium.FPDFAnnot_GetSubtype(handle))
            {
                case AnnotationTypes.Highlight:
                case AnnotationTypes.Underline:
                case AnnotationTypes.Squiggly:
                case AnnotationTypes.StrikeOut:
                    return new PdfTextMarkupAnnotation(page, handle);
                default:
                    return new PdfAnnotation(page, handle);
            }
        }
    }
}
