using System;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// An object of a page's content (text, path, image, shading, form).
    /// </summary>
    public class PdfPageObject
    {
        internal PdfPageObject(IntPtr handle)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        /// <summary>
        /// The collection the object was read from (null for a new object).
        /// </summary>
        public PdfPageObjectCollection Container { get; internal set; }

        /// <summary>
        /// The object's transformation matrix.
        /// </summary>
        public FS_MATRIX Matrix
        {
            get
            {
                Pdfium.FPDFPageObj_GetMatrix(Handle, out var matrix);
                return matrix;
            }
        }

        /// <summary>
        /// The object's bounds in page space.
        /// </summary>
        public FS_RECTF BoundingBox
        {
            get
            {
                Pdfium.FPDFPageObj_GetBBox(Handle, null, out float left, out float top, out float right, out float bottom);
                return new FS_RECTF(left, top, right, bottom);
            }
        }

        protected static IntPtr CreateObject(PageObjectTypes type)
        {
            return Pdfium.FPDFPageObj_Create(type);
        }

        /// <summary>
        /// Wraps a handle in the class of its type.
        /// </summary>
        internal static PdfPageObject Create(IntPtr handle)
        {
            switch (Pdfium.FPDFPageObj_GetType(handle))
            {
                case PageObjectTypes.PDFPAGE_TEXT:
                    return new PdfTextObject(handle);
                case PageObjectTypes.PDFPAGE_IMAGE:
                    return new PdfImageObject(handle);
                case PageObjectTypes.PDFPAGE_FORM:
                    return new PdfFormObject(handle);
                default:
                    return new PdfUnknownObject(handle);
            }
        }
    }
}
