using System;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// The objects of a page's content, in drawing order.
    /// </summary>
    public class PdfPageObjectCollection
    {
        private readonly PdfPage _page;

        internal PdfPageObjectCollection(PdfPage page)
        {
            _page = page;
        }

        /// <summary>
        /// The form object holding these objects; null for a page's own objects.
        /// </summary>
        public PdfFormObject Form => null;

        public int Count => Pdfium.FPDFPage_CountObjects(_page.Handle);

        public PdfPageObject this[int index]
        {
            get
            {
                var handle = Pdfium.FPDFPage_GetObject(_page.Handle, index);
                if (handle == IntPtr.Zero)
                    throw new ArgumentOutOfRangeException(nameof(index));
                var obj = PdfPageObject.Create(handle);
                obj.Container = this;
                return obj;
            }
        }
    }
}
