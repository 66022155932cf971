using System;
using System.Collections.Generic;

namespace PelroDor.Pdf.Net.Annotations
{
    /// <summary>
    /// A highlight, underline, squiggly or strike-out over text.
    /// </summary>
    public class PdfTextMarkupAnnotation : PdfAnnotation
    {
        internal PdfTextMarkupAnnotation(PdfPage page, IntPtr handle)
            : base(page, handle)
        {
        }

        /// <summary>
        /// The quadrilaterals of the marked text.
        /// </summary>
        public IList<FS_QUADPOINTSF> QuadPoints
        {
            get
            {
                var count = Pdfium.FPDFAnnot_CountAttachmentPoints(Handle);
                var quads = new List<FS_QUADPOINTSF>(count);
                for (int i = 0; i < count; i++)
                {
                    if (Pdfium.FPDFAnnot_GetAttachmentPoints(Handle, i, out var quad))
                        quads.Add(quad);
                }
                return quads;
            }
        }
    }
}
