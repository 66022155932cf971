// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
// It shows the document's pages as images rendered through the PelroDor.Pdf.Net model.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Wpf.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace PelroDor.Pdf.Wpf.Controls
{
    /// <summary>
    /// Lays the pages out in one or two columns at the size the SizeMode and Zoom give, scrolls
    /// them, draws those on show, and converts between page and client (this control's)
    /// coordinates. Children other than the scroll bars lie over the pages: draw layers fill the
    /// control, other controls are placed by their RenderTransform.
    /// </summary>
    public class PdfViewer : Panel
    {
        private const double Gap = 8;

        private readonly ScrollBar _verticalBar = new ScrollBar { Orientation = Orientation.Vertical };
        private readonly ScrollBar _horizontalBar = new ScrollBar { Orientation = Orientation.Horizontal };
        private readonly Dictionary<int, BitmapSource> _pageImages = new Dictionary<int, BitmapSource>();
        private Rect[] _pageRects = new Rect[0];
        private Size _extent;
        private double _offsetX;
        private double _offsetY;
        private bool _scrollingToPage;

        public static readonly DependencyProperty DocumentProperty = DependencyProperty.Register(
            nameof(Document), typeof(PdfDocument), typeof(PdfViewer), new PropertyMetadata(null, OnDocumentPropertyChanged));

        public static readonly DependencyProperty ZoomProperty = DependencyProperty.Register(
            nameof(Zoom), typeof(float), typeof(PdfViewer), new PropertyMetadata(1f, OnLayoutPropertyChanged));

        public static readonly DependencyProperty SizeModeProperty = DependencyProperty.Register(
            nameof(SizeMode), typeof(SizeModes), typeof(PdfViewer), new PropertyMetadata(SizeModes.FitWidthSize, OnLayoutPropertyChanged));

        public static readonly DependencyProperty ViewModeProperty = DependencyProperty.Register(
            nameof(ViewMode), typeof(ViewModes), typeof(PdfViewer), new PropertyMetadata(ViewModes.SinglePage, OnLayoutPropertyChanged));

        public PdfViewer()
        {
            Background = Brushes.Gray;
            ClipToBounds = true;
            Focusable = true;
            _verticalBar.Scroll += (s, e) => SetOffset(_offsetX, e.NewValue);
            _horizontalBar.Scroll += (s, e) => SetOffset(e.NewValue, _offsetY);
            Children.Add(_verticalBar);
            Children.Add(_horizontalBar);
            SizeChanged += (s, e) => UpdateDocLayout();
        }

        public event EventHandler CurrentPageChanged;

        public event EventHandler DocumentLoaded;

        public PdfDocument Document
        {
            get => (PdfDocument)GetValue(DocumentProperty);
            set => SetValue(DocumentProperty, value);
        }

        /// <summary>
        /// 1 is 100 %; used while SizeMode is FitZoomSize.
        /// </summary>
        public float Zoom
        {
            get => (float)GetValue(ZoomProperty);
            set => SetValue(ZoomProperty, value);
        }

        public SizeModes SizeMode
        {
            get => (SizeModes)GetValue(SizeModeProperty);
            set => SetValue(SizeModeProperty, value);
        }

        public ViewModes ViewMode
        {
            get => (ViewModes)GetValue(ViewModeProperty);
            set => SetValue(ViewModeProperty, value);
        }

        public int CurrentIndex
        {
            get => Document?.Pages.CurrentIndex ?? -1;
            set
            {
                if (Document != null)
                    Document.Pages.CurrentIndex = value;
            }
        }

        /// <summary>
        /// The pages at least partly on show, top to bottom.
        /// </summary>
        public List<int> VisiblePageIndexList { get; } = new List<int>();

        /// <summary>
        /// While false, MakeVisible leaves the scroll position alone.
        /// </summary>
        public bool MakeVisibleMethodEnabled { get; set; } = true;

        /// <summary>
        /// Pixels per PDF point at the present size mode.
        /// </summary>
        public double Scale { get; private set; } = 96 / 72.0;

        private Size Viewport => new Size(
            Math.Max(0, ActualWidth - SystemParameters.VerticalScrollBarWidth),
            Math.Max(0, ActualHeight - SystemParameters.HorizontalScrollBarHeight));

        private static void OnDocumentPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (PdfViewer)d;
            if (e.OldValue is PdfDocument oldDoc)
                oldDoc.Pages.CurrentPageChanged -= viewer.Pages_CurrentPageChanged;
            if (e.NewValue is PdfDocument newDoc)
                newDoc.Pages.CurrentPageChanged += viewer.Pages_CurrentPageChanged;

            viewer.OnDocumentChanged();
            viewer._offsetX = viewer._offsetY = 0;
            viewer.UpdateDocLayout();
            if (e.NewValue != null)
                viewer.DocumentLoaded?.Invoke(viewer, EventArgs.Empty);
        }

        private static void OnLayoutPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PdfViewer)d).UpdateDocLayout();
        }

        protected virtual void OnDocumentChanged()
        {
        }

        private void Pages_CurrentPageChanged(object sender, EventArgs e)
        {
            CurrentPageChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lays the pages out again from their present sizes and renders them anew; call after
        /// pages were added, removed, rotated or edited.
        /// </summary>
        public void UpdateDocLayout()
        {
            _pageImages.Clear();
            var pages = Document?.Pages;
            var count = pages?.Count ?? 0;
            var sizes = Enumerable.Range(0, count).Select(i => new Size(pages[i].Width, pages[i].Height)).ToArray();
            var columns = ViewMode == ViewModes.MultiPage ? 2 : 1;
            var viewport = Viewport;

            if (count > 0)
            {
                var maxWidth = Math.Max(1, sizes.Max(p => p.Width));
                var maxHeight = Math.Max(1, sizes.Max(p => p.Height));
                var fitWidth = (viewport.Width - (columns + 1) * Gap) / (columns * maxWidth);
                switch (SizeMode)
                {
                    case SizeModes.FitWidthSize:
                        Scale = fitWidth;
                        break;
                    case SizeModes.FitPageSize:
                        Scale = Math.Min(fitWidth, (viewport.Height - 2 * Gap) / maxHeight);
                        break;
                    default:
                        Scale = Zoom * 96 / 72.0;
                        break;
                }
                Scale = Math.Max(0.01, Scale);
            }

            // Rows of one or two pages, each row centred.
            _pageRects = new Rect[count];
            var rowWidths = new List<double>();
            double y = Gap;
            for (int row = 0; row * columns < count; row++)
            {
                var rowPages = Enumerable.Range(row * columns, Math.Min(columns, count - row * columns)).ToArray();
                double x = 0;
                foreach (var i in rowPages)
                {
                    _pageRects[i] = new Rect(x, y, sizes[i].Width * Scale, sizes[i].Height * Scale);
                    x += _pageRects[i].Width + Gap;
                }
                rowWidths.Add(x - Gap);
                y += rowPages.Max(i => _pageRects[i].Height) + Gap;
            }
            var extentWidth = Math.Max(viewport.Width, (rowWidths.Count > 0 ? rowWidths.Max() : 0) + 2 * Gap);
            for (int row = 0; row < rowWidths.Count; row++)
            {
                var left = (extentWidth - rowWidths[row]) / 2;
                for (int i = row * columns; i < Math.Min(count, (row + 1) * columns); i++)
                    _pageRects[i].X += left;
            }
            _extent = new Size(extentWidth, y);

            SetOffset(_offsetX, _offsetY);
        }

        private void SetOffset(double x, double y)
        {
            var viewport = Viewport;
            _offsetX = Math.Max(0, Math.Min(x, _extent.Width - viewport.Width));
            _offsetY = Math.Max(0, Math.Min(y, _extent.Height - viewport.Height));

            _verticalBar.Maximum = Math.Max(0, _extent.Height - viewport.Height);
            _verticalBar.ViewportSize = viewport.Height;
            _verticalBar.LargeChange = viewport.Height;
            _verticalBar.SmallChange = 40;
            _verticalBar.Value = _offsetY;
            _horizontalBar.Maximum = Math.Max(0, _extent.Width - viewport.Width);
            _horizontalBar.ViewportSize = viewport.Width;
            _horizontalBar.LargeChange = viewport.Width;
            _horizontalBar.Value = _offsetX;

            // A page is visible when some of its area is in the view; an edge that only touches the
            // view (IntersectsWith counts one), or lies a rounding error inside it, is not enough.
            VisiblePageIndexList.Clear();
            var view = new Rect(0, 0, viewport.Width, viewport.Height);
            for (int i = 0; i < _pageRects.Length; i++)
            {
                var shown = Rect.Intersect(CalcActualRect(i), view);
                if (shown.Width > 0.001 && shown.Height > 0.001)
                    VisiblePageIndexList.Add(i);
            }

            // The page a third of the way down the view becomes the current one, unless the view
            // is being moved to a page on purpose.
            if (!_scrollingToPage && Document != null && _pageRects.Length > 0)
            {
                var probe = new Point(viewport.Width / 2, viewport.Height / 3);
                var index = _pageRects.Length - 1;
                for (int i = 0; i < _pageRects.Length; i++)
                {
                    if (CalcActualRect(i).Bottom + Gap >= probe.Y)
                    {
                        index = i;
                        break;
                    }
                }
                if (Document.Pages.CurrentIndex != index)
                    Document.Pages.CurrentIndex = index;
            }

            InvalidateArrange();
            InvalidateVisual();
            foreach (var layer in Children.OfType<CustomDrawLayer>())
                layer.InvalidateVisual();
        }

        public void ScrollToPage(int pageIndex)
        {
            if (pageIndex < 0 || pageIndex >= _pageRects.Length)
                return;

            _scrollingToPage = true;
            SetOffset(_offsetX, _pageRects[pageIndex].Top - Gap);
            _scrollingToPage = false;
        }

        /// <summary>
        /// Scrolls so that the page point is at the top left of the view, and makes the page the
        /// current one.
        /// </summary>
        public void ScrollToPoint(int pageIndex, FS_POINTF pagePoint)
        {
            if (pageIndex < 0 || pageIndex >= _pageRects.Length)
                return;

            var client = PageToClient(pageIndex, pagePoint);
            _scrollingToPage = true;
            SetOffset(_offsetX + client.X - Gap, _offsetY + client.Y - Gap);
            _scrollingToPage = false;
            CurrentIndex = pageIndex;
        }

        /// <summary>
        /// Scrolls the page rectangle into view when it is not on show, unless
        /// MakeVisibleMethodEnabled is false; a page scrolled to becomes the current one.
        /// </summary>
        public void MakeVisible(int pageIndex, FS_RECTF pageRect)
        {
            if (!MakeVisibleMethodEnabled || pageIndex < 0 || pageIndex >= _pageRects.Length)
                return;

            var rect = PageToClientRect(pageIndex, pageRect);
            var viewport = Viewport;
            if (rect.Top >= 0 && rect.Bottom <= viewport.Height && rect.Left >= 0 && rect.Right <= viewport.Width)
                return;

            _scrollingToPage = true;
            SetOffset(_offsetX + rect.Left - viewport.Width / 2, _offsetY + rect.Top - viewport.Height / 3);
            _scrollingToPage = false;
            CurrentIndex = pageIndex;
        }

        public void ScrollBy(double dx, double dy)
        {
            SetOffset(_offsetX + dx, _offsetY + dy);
        }

        /// <summary>
        /// The page's rectangle in client coordinates.
        /// </summary>
        public Rect CalcActualRect(int pageIndex)
        {
            var rect = _pageRects[pageIndex];
            rect.Offset(-_offsetX, -_offsetY);
            return rect;
        }

        /// <summary>
        /// The index of the page under the client point, -1 when there is none.
        /// </summary>
        public int PointInPage(Point clientPoint)
        {
            for (int i = 0; i < _pageRects.Length; i++)
            {
                if (CalcActualRect(i).Contains(clientPoint))
                    return i;
            }
            return -1;
        }

        public Point PageToClient(int pageIndex, FS_POINTF pagePoint)
        {
            var rect = CalcActualRect(pageIndex);
            Pdfium.FPDF_PageToDevice(Document.Pages[pageIndex].Handle, 0, 0, (int)Math.Round(rect.Width), (int)Math.Round(rect.Height),
                PageRotate.Normal, pagePoint.X, pagePoint.Y, out int x, out int y);
            return new Point(rect.X + x, rect.Y + y);
        }

        public FS_POINTF ClientToPage(int pageIndex, Point clientPoint)
        {
            var rect = CalcActualRect(pageIndex);
            Pdfium.FPDF_DeviceToPage(Document.Pages[pageIndex].Handle, 0, 0, (int)Math.Round(rect.Width), (int)Math.Round(rect.Height),
                PageRotate.Normal, (int)Math.Round(clientPoint.X - rect.X), (int)Math.Round(clientPoint.Y - rect.Y), out double x, out double y);
            return new FS_POINTF((float)x, (float)y);
        }

        public Rect PageToClientRect(int pageIndex, FS_RECTF pageRect)
        {
            var a = PageToClient(pageIndex, new FS_POINTF(pageRect.left, pageRect.top));
            var b = PageToClient(pageIndex, new FS_POINTF(pageRect.right, pageRect.bottom));
            return new Rect(a, b);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
                child.Measure(availableSize);

            return new Size(
                double.IsInfinity(availableSize.Width) ? 0 : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var barWidth = SystemParameters.VerticalScrollBarWidth;
            var barHeight = SystemParameters.HorizontalScrollBarHeight;
            foreach (UIElement child in Children)
            {
                if (child == _verticalBar)
                    child.Arrange(new Rect(Math.Max(0, finalSize.Width - barWidth), 0, barWidth, Math.Max(0, finalSize.Height - barHeight)));
                else if (child == _horizontalBar)
                    child.Arrange(new Rect(0, Math.Max(0, finalSize.Height - barHeight), Math.Max(0, finalSize.Width - barWidth), barHeight));
                else if (child is CustomDrawLayer)
                    child.Arrange(new Rect(finalSize));
                else
                    child.Arrange(new Rect(child.DesiredSize));
            }
            return finalSize;
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);
            if (Document == null)
                return;

            foreach (var index in VisiblePageIndexList)
            {
                var rect = CalcActualRect(index);
                if (!_pageImages.TryGetValue(index, out var image))
                {
                    try
                    {
                        image = Document.Pages[index].RenderImage(Math.Max(1, (int)rect.Width), Math.Max(1, (int)rect.Height));
                    }
                    catch
                    {
                        image = null;
                    }
                    _pageImages[index] = image;
                }

                dc.DrawRectangle(Brushes.White, null, rect);
                if (image != null)
                    dc.DrawImage(image, rect);
                OnPageRendered();
            }
            OnPagesRendered();
        }

        protected virtual void OnPageRendered()
        {
        }

        protected virtual void OnPagesRendered()
        {
        }

        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            base.OnMouseWheel(e);
            if (e.Handled)
                return;

            SetOffset(_offsetX, _offsetY - e.Delta);
            e.Handled = true;
        }
    }
}
