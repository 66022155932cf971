/*
 * Keeps one PdfPage wrapper per native page, in native order, plus the index of the page being
 * viewed. Wrappers start without a native handle, and each one opens its page by PageIndex on
 * first use. For that reason every insert, import and delete changes the native document first,
 * then the list, then calls Renumber so that each PageIndex matches its position again. The
 * current index moves with its page when pages are added before it, and is clamped when a delete
 * shortens the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// The pages of a document, with the page being viewed.
    /// </summary>
    public class PdfPageCollection : IEnumerable<PdfPage>
    {
        #region 字段

        private readonly PdfDocument _document;
        private readonly List<PdfPage> _pages = new List<PdfPage>();
        /// <summary>
        /// Starts at 0. CurrentPage reads that as the first page, or as no page when the list is
        /// empty.
        /// </summary>
        private int _currentIndex;

        #endregion

        #region 事件

        /// <summary>
        /// Raised when CurrentIndex changes.
        /// </summary>
        public event EventHandler CurrentPageChanged;

        #endregion

        #region 属性

        public int Count => _pages.Count;

        public PdfPage this[int index] => _pages[index];

        /// <summary>
        /// The index of the page being viewed.
        /// </summary>
        public int CurrentIndex
        {
            get { return _currentIndex; }
            set
            {
                // With no pages every value is out of range, so the index can only be set once the
                // document has pages.
                if (value < 0 || value >= Count)
                    throw new ArgumentOutOfRangeException(nameof(value));
                // Setting the index it already holds raises no event.
                if (_currentIndex == value)
                    return;
                _currentIndex = value;
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public PdfPage CurrentPage => Count == 0 ? null : _pages[_currentIndex];

        #endregion

        #region 构造方法

        internal PdfPageCollection(PdfDocument document)
        {
            _document = document;
            // Only wrappers are made here. Each has a zero handle, so PdfPage.Handle loads the
            // native page when it is first used.
            var count = Pdfium.FPDF_GetPageCount(document.Handle);
            for (int i = 0; i < count; i++)
                _pages.Add(new PdfPage(document, i, IntPtr.Zero));
        }

        #endregion

        #region 方法

        /// <summary>
        /// Inserts a blank page of the given size in points.
        /// </summary>
        public PdfPage InsertPageAt(int index, float width, float height)
        {
            // An index equal to Count appends after the last page.
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            var handle = Pdfium.FPDFPage_New(_document.Handle, index, width, height);
            if (handle == IntPtr.Zero)
                throw Pdfium.ProcessLastError();
            // The handle returned by FPDFPage_New is kept, so the new page is already open and is
            // not loaded a second time.
            var page = new PdfPage(_document, index, handle);
            _pages.Insert(index, page);
            Renumber();
            // Example: while viewing index 2, inserting at 1 moves the viewed page to 3, and the
            // index follows it with no event since the same page is shown. When the list was
            // empty, the new page is index 0 and the current index stays 0.
            if (index <= _currentIndex && Count > 1)
                _currentIndex++;
            return page;
        }

        /// <summary>
        /// Copies the pages of source named by pageRange ("1,3,5-7", 1-based; null for all) in
        /// before index.
        /// </summary>
        public void ImportPages(PdfDocument source, string pageRange, int index)
        {
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException(nameof(index));
            var oldCount = Count;
            if (!Pdfium.FPDF_ImportPages(_document.Handle, source.Handle, pageRange, index))
                throw Pdfium.ProcessLastError();
            // The range string can name any number of pages, so the number added is read back from
            // the document instead of parsed.
            var added = Pdfium.FPDF_GetPageCount(_document.Handle) - oldCount;
            for (int i = 0; i < added; i++)
                _pages.Insert(index + i, new PdfPage(_document, index + i, IntPtr.Zero));
            Renumber();
            // Example: with 4 pages and current 2, importing 3 pages at 0 gives current 5. An
            // empty collection keeps 0, so the first imported page becomes current.
            if (index <= _currentIndex && oldCount > 0)
                _currentIndex += added;
        }

        /// <summary>
        /// Removes the page at index from the document.
        /// </summary>
        public void DeleteAt(int index)
        {
            // An index out of range throws here, from the list, before the native document is
            // touched.
            var page = _pages[index];
            // The native page and its annotations are closed before pdfium deletes the page.
            page.Dispose();
            Pdfium.FPDFPage_Delete(_document.Handle, index);
            _pages.RemoveAt(index);
            Renumber();
            // Example: with 3 pages and current 2, deleting index 2 leaves 2 pages, so current
            // becomes 1 and the event fires. Deleting the only page leaves Count 0 and current 0;
            // the second branch then fires the event, and CurrentPage is null.
            if (_currentIndex >= Count && _currentIndex > 0)
            {
                _currentIndex = Count - 1;
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
            else if (index == _currentIndex)
            {
                CurrentPageChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public IEnumerator<PdfPage> GetEnumerator() => _pages.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        internal void CloseAll()
        {
            foreach (var page in _pages)
                page.Dispose();
        }

        /// <summary>
        /// PdfPage.Handle opens the native page at PageIndex, so a stale index after an insert or
        /// delete would open the wrong page.
        /// </summary>
        private void Renumber()
        {
            for (int i = 0; i < _pages.Count; i++)
                _pages[i].PageIndex = i;
        }

        #endregion
    }
}
