using System;
using System.Collections.Generic;
using System.Drawing;
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net.Annotations;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// A page of a document. Dispose closes the native page; using the page again reopens it.
    /// </summary>
    public class PdfPage : IDisposable
    {
        #region 字段

        private IntPtr _handle;
        private PdfAnnotationCollection _annots;

        #endregion

        #region 属性

        public PdfDocument Document { get; }

        public int PageIndex { get; internal set; }

        public IntPtr Handle
        {
            get
            {
                if (_handle == IntPtr.Zero)
                {
                    _handle = Pdfium.FPDF_LoadPage(Document.Handle, PageIndex);
                    if (_handle == IntPtr.Zero)
                        throw Pdfium.ProcessLastError();
                }
                return _handle;
            }
        }

        /// <summary>
        /// Width in points, as the page is shown (rotation applied).
        /// </summary>
        public float Width => (float)Pdfium.FPDF_GetPageWidth(Handle);

        public float Height => (float)Pdfium.FPDF_GetPageHeight(Handle);

        public PageRotate Rotation
        {
            get { return Pdfium.FPDFPage_GetRotation(Handle); }
            set { Pdfium.FPDFPage_SetRotation(Handle, value); }
        }

        public PdfAnnotationCollection Annots => _annots ?? (_annots = new PdfAnnotationCollection(this));

        public PdfPageObjectCollection PageObjects => new PdfPageObjectCollection(this);

        #endregion

        #region 构造方法

        internal PdfPage(PdfDocument document, int index, IntPtr handle)
        {
            Document = document;
            PageIndex = index;
            _handle = handle;
        }

        #endregion

        #region 方法

        /// <summary>
        /// Draws the page into bitmap at (x, y) scaled to width x height pixels.
        /// </summary>
        public void Render(PdfBitmap bitmap, int x, int y, int width, int height, PageRotate rotate, RenderFlags flags)
        {
            Pdfium.FPDF_RenderPageBitmap(bitmap.Handle, Handle, x, y, width, height, rotate, flags);
        }

        /// <summary>
        /// Draws the page on graphics at (x, y) scaled to width x height device pixels, via a bitmap.
        /// </summary>
        public void Render(Graphics graphics, int x, int y, int width, int height, PageRotate rotate, RenderFlags flags)
        {
            using (var bitmap = new PdfBitmap(width, height, BitmapFormats.FXDIB_Argb))
            {
                Render(bitmap, 0, 0, width, height, rotate, flags);
                // A printer's page unit is 1/100 inch: the bitmap is drawn in pixels whatever the unit.
                var state = graphics.Save();
                graphics.PageUnit = GraphicsUnit.Pixel;
                graphics.PageScale = 1;
                graphics.DrawImage(bitmap.Image, x, y, width, height);
                graphics.Restore(state);
            }
        }

        /// <summary>
        /// Finds text on the page: each occurrence with the rectangles it covers.
        /// </summary>
        public IList<PdfFoundText> FindText(string text, bool matchCase, bool matchWholeWord)
        {
            return ReadText(textPage =>
            {
                var found = new List<PdfFoundText>();
                var search = Pdfium.FPDFText_FindStart(textPage, text, (matchCase ? 1 : 0) | (matchWholeWord ? 2 : 0), 0);
                try
                {
                    while (Pdfium.FPDFText_FindNext(search))
                    {
                        var start = Pdfium.FPDFText_GetSchResultIndex(search);
                        var count = Pdfium.FPDFText_GetSchCount(search);
                        found.Add(new PdfFoundText(start, count, GetTextRects(textPage, start, count)));
                    }
                }
                finally
                {
                    Pdfium.FPDFText_FindClose(search);
                }
                return found;
            }, new List<PdfFoundText>());
        }

        /// <summary>
        /// The page text of count characters from charIndex.
        /// </summary>
        public string GetText(int charIndex, int count)
        {
            return ReadText(textPage => Pdfium.FPDFText_GetText(textPage, charIndex, count), "");
        }

        /// <summary>
        /// The rectangles (page space) that count characters from charIndex cover, one a line.
        /// </summary>
        public FS_RECTF[] GetTextRects(int charIndex, int count)
        {
            return ReadText(textPage => GetTextRects(textPage, charIndex, count), new FS_RECTF[0]);
        }

        /// <summary>
        /// The index of the character at the page point within the tolerances; -1 when none.
        /// </summary>
        public int GetCharIndexAtPos(float x, float y, float xTolerance, float yTolerance)
        {
            return ReadText(textPage => Pdfium.FPDFText_GetCharIndexAtPos(textPage, x, y, xTolerance, yTolerance), -1);
        }

        private T ReadText<T>(Func<IntPtr, T> read, T empty)
        {
            var textPage = Pdfium.FPDFText_LoadPage(Handle);
            if (textPage == IntPtr.Zero)
                return empty;
            try
            {
                return read(textPage);
            }
            finally
            {
                Pdfium.FPDFText_ClosePage(textPage);
            }
        }

        private static FS_RECTF[] GetTextRects(IntPtr textPage, int charIndex, int count)
        {
            var rects = new List<FS_RECTF>();
            var rectCount = Pdfium.FPDFText_CountRects(textPage, charIndex, count);
            for (int i = 0; i < rectCount; i++)
            {
                Pdfium.FPDFText_GetRect(textPage, i, out var left, out var top, out var right, out var bottom);
                rects.Add(new FS_RECTF((float)left, (float)top, (float)right, (float)bottom));
            }
            return rects.ToArray();
        }

        /// <summary>
        /// Closes and reopens the native page, so it shows changes made through the document.
        /// </summary>
        public void ReloadPage()
        {
            Dispose();
            _ = Handle;
        }

        public void Dispose()
        {
            _annots?.Close();
            _annots = null;
            if (_handle == IntPtr.Zero)
                return;
            Pdfium.FPDF_ClosePage(_handle);
            _handle = IntPtr.Zero;
        }

        #endregion
    }
}
