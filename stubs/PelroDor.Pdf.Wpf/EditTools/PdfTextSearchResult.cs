// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Net;
using System;
using System.ComponentModel;
using System.Linq;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// One place where the searched text was found, found through the model's page text search;
    /// Next finds the following one, on this page or, unless only the current page is searched, on
    /// the pages after it.
    /// </summary>
    public class PdfTextSearchResult : INotifyPropertyChanged
    {
        private readonly PdfDocument _document;
        private readonly StringComparison _comparison;
        private bool _isEnabled = true;

        internal PdfTextSearchResult(PdfDocument document, string query, StringComparison comparison, int pageIndex, int charIndex, int charCount, FS_RECTF[] rects)
        {
            _document = document;
            _comparison = comparison;
            Query = query;
            PageIndex = pageIndex;
            CharIndex = charIndex;
            CharCount = charCount;
            Rects = rects;
            Text = document.Pages[pageIndex].GetText(charIndex, charCount);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Query { get; }

        public int PageIndex { get; }

        public int CharIndex { get; }

        public int CharCount { get; }

        /// <summary>
        /// The text found, as the page held it then.
        /// </summary>
        public string Text { get; }

        public FS_RECTF[] Rects { get; }

        /// <summary>
        /// False once the page text here no longer matches.
        /// </summary>
        public bool IsEnabled
        {
            get => _isEnabled;
            set
            {
                if (_isEnabled == value)
                    return;

                _isEnabled = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(IsEnabled)));
            }
        }

        public PdfTextSearchResult Next(bool onlyCurrentPage)
        {
            return Find(_document, Query, _comparison, PageIndex, CharIndex + 1, onlyCurrentPage ? PageIndex : _document.Pages.Count - 1);
        }

        /// <summary>
        /// The first occurrence at or after fromChar of page fromPage, up to page lastPage; null when
        /// there is none.
        /// </summary>
        internal static PdfTextSearchResult Find(PdfDocument document, string query, StringComparison comparison, int fromPage, int fromChar, int lastPage)
        {
            if (document == null || string.IsNullOrEmpty(query))
                return null;

            var matchCase = comparison != StringComparison.OrdinalIgnoreCase && comparison != StringComparison.CurrentCultureIgnoreCase
                && comparison != StringComparison.InvariantCultureIgnoreCase;
            for (int pageIndex = Math.Max(0, fromPage); pageIndex <= lastPage && pageIndex < document.Pages.Count; pageIndex++)
            {
                var found = document.Pages[pageIndex].FindText(query, matchCase, false)
                    .FirstOrDefault(p => pageIndex > fromPage || p.CharIndex >= fromChar);
                if (found != null)
                    return new PdfTextSearchResult(document, query, comparison, pageIndex, found.CharIndex, found.CharsCount, found.Rects);
            }
            return null;
        }
    }
}
