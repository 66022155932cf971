// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
// The text-editing engine (caret, fonts, typing into the page text) is not rebuilt: there is never
// a caret, so the caret queries answer false and the text changes do nothing. Selecting page text
// with the mouse or from a search result works, through the model's page text.
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.Models;
using PelroDor.Pdf.Wpf.PdfEdit;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.EditTools
{
    public class TextAreaEditToolV4 : EditTool
    {
        private static readonly Brush SelectionBrush = new SolidColorBrush(Color.FromArgb(80, 0, 120, 215));
        private readonly CustomDrawLayer _selectionLayer = new CustomDrawLayer { Name = "TextSelectionLayer" };
        private PdfEditor _pdfEditor;
        private int _pageIndex = -1;
        private int _anchorChar = -1;
        private int _focusChar = -1;
        private bool _selecting;

        public TextAreaEditToolV4()
        {
            _selectionLayer.Rendering += SelectionLayer_Rendering;
        }

        /// <summary>
        /// Never raised: there is no caret.
        /// </summary>
        public event EventHandler CaretPosChanged;

        /// <summary>
        /// True when the tool only selects text for another tool.
        /// </summary>
        public bool SelectionMode { get; set; }

        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            _pdfEditor = initializeContext.PdfEditor;
            if (_pdfEditor != null && !_pdfEditor.Children.Contains(_selectionLayer))
                _pdfEditor.Children.Add(_selectionLayer);
        }

        public override void Reset()
        {
            if (_pdfEditor != null && _pdfEditor.Children.Contains(_selectionLayer))
                _pdfEditor.Children.Remove(_selectionLayer);
            _pdfEditor = null;
        }

        public override void OnPagesRendered(PagesRenderedContext context)
        {
            RenderTextSelection();
        }

        public override void OnMouseDown(MouseButtonEventArgs args)
        {
            if (_pdfEditor?.Document == null || args.ChangedButton != MouseButton.Left)
                return;

            var point = args.GetPosition(_pdfEditor);
            var pageIndex = _pdfEditor.PointInPage(point);
            var charIndex = pageIndex < 0 ? -1 : CharIndexAt(pageIndex, point);
            _selecting = charIndex >= 0;
            _pageIndex = _selecting ? pageIndex : -1;
            _anchorChar = _focusChar = charIndex;
            RenderTextSelection();
        }

        public override void OnMouseMove(MouseEventArgs args)
        {
            if (!_selecting || args.LeftButton != MouseButtonState.Pressed)
                return;

            // The selection stays on the page where it began.
            var charIndex = CharIndexAt(_pageIndex, args.GetPosition(_pdfEditor));
            if (charIndex >= 0 && charIndex != _focusChar)
            {
                _focusChar = charIndex;
                RenderTextSelection();
            }
        }

        public override void OnMouseUp(MouseButtonEventArgs args)
        {
            _selecting = false;
        }

        private int CharIndexAt(int pageIndex, Point clientPoint)
        {
            var pagePoint = _pdfEditor.ClientToPage(pageIndex, clientPoint);
            return _pdfEditor.Document.Pages[pageIndex].GetCharIndexAtPos(pagePoint.X, pagePoint.Y, 10, 10);
        }

        private PdfPage SelectedPage =>
            _pdfEditor?.Document != null && _pageIndex >= 0 && _pageIndex < _pdfEditor.Document.Pages.Count && _anchorChar >= 0
                ? _pdfEditor.Document.Pages[_pageIndex]
                : null;

        private int SelectionStart => Math.Min(_anchorChar, _focusChar);

        private int SelectionCount => Math.Abs(_focusChar - _anchorChar) + 1;

        public string GetSelectedText()
        {
            return SelectedPage?.GetText(SelectionStart, SelectionCount) ?? string.Empty;
        }

        public FS_RECTF[] GetSelectedTextHighlightFSRects()
        {
            return SelectedPage?.GetTextRects(SelectionStart, SelectionCount) ?? new FS_RECTF[0];
        }

        public PdfPage GetSelectedTextPage()
        {
            return SelectedPage;
        }

        public void ClearTextSelection()
        {
            _pageIndex = _anchorChar = _focusChar = -1;
            _selecting = false;
        }

        public void RenderTextSelection()
        {
            _selectionLayer.InvalidateVisual();
        }

        private void SelectionLayer_Rendering(object sender, DrawingContext e)
        {
            if (_pdfEditor == null || !_pdfEditor.VisiblePageIndexList.Contains(_pageIndex))
                return;

            foreach (var rect in GetSelectedTextHighlightFSRects())
                e.DrawRectangle(SelectionBrush, null, _pdfEditor.PageToClientRect(_pageIndex, rect));
        }

        /// <summary>
        /// A selection whose page text changed is dropped, as its character indexes no longer hold.
        /// </summary>
        public void ClearPageTextAreasCache()
        {
            if (_pdfEditor?.Document == null || _pageIndex >= _pdfEditor.Document.Pages.Count)
                ClearTextSelection();
        }

        public void UpdatePageTextAreasCache()
        {
            RenderTextSelection();
        }

        /// <summary>
        /// The first occurrence on the current page, or from the first page on.
        /// </summary>
        public PdfTextSearchResult Search(string text, StringComparison stringComparison, bool onlyCurrentPage)
        {
            var document = _pdfEditor?.Document;
            if (document == null)
                return null;

            var fromPage = onlyCurrentPage ? document.Pages.CurrentIndex : 0;
            var lastPage = onlyCurrentPage ? fromPage : document.Pages.Count - 1;
            return PdfTextSearchResult.Find(document, text, stringComparison, fromPage, 0, lastPage);
        }

        /// <summary>
        /// Whether the page no longer holds the result's text where it was found.
        /// </summary>
        public bool SearchResultIsChanged(PdfTextSearchResult searchResult)
        {
            var document = _pdfEditor?.Document;
            if (searchResult == null || document == null || searchResult.PageIndex >= document.Pages.Count)
                return true;

            return document.Pages[searchResult.PageIndex].GetText(searchResult.CharIndex, searchResult.CharCount) != searchResult.Text;
        }

        /// <summary>
        /// Selects the result's text and scrolls it into view; null clears the selection.
        /// </summary>
        public void SelectText(PdfTextSearchResult searchResult)
        {
            if (searchResult == null)
            {
                ClearTextSelection();
            }
            else
            {
                _pageIndex = searchResult.PageIndex;
                _anchorChar = searchResult.CharIndex;
                _focusChar = searchResult.CharIndex + searchResult.CharCount - 1;
                if (searchResult.Rects?.Length > 0)
                    _pdfEditor?.MakeVisible(_pageIndex, searchResult.Rects[0]);
            }
            RenderTextSelection();
        }

        // The text-editing engine is not rebuilt: no caret, so nothing to read or change.
        public bool TryGetCaretFontInfo(out TextSettings settings)
        {
            settings = null;
            return false;
        }

        public bool TryGetCaretTextInfo(out TextSettings settings, out float? lineSpacing)
        {
            settings = null;
            lineSpacing = null;
            return false;
        }

        public bool TryGetCaretLineSpacing(out float? lineSpacing)
        {
            lineSpacing = null;
            return false;
        }

        public void ChangeSelectionTextFont(TextSettings settings)
        {
        }

        public void ChangeLineSpacing(float lineSpacing)
        {
        }

        public void InputTextAndUpdate(string text)
        {
        }
    }
}
