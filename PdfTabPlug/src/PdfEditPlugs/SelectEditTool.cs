/*
 * Combines text selection, which is handed to a wrapped text-area tool in selection mode, with
 * picking text-markup annotations on a PDF editor. Picked annotations get a dashed outline on a
 * custom drawn layer, and a floating button offers edit, highlight, underline, copy and delete
 * actions. Initialize must run before the mouse and key handlers: it attaches the border layer and
 * the hidden button to the editor's children and subscribes to DocumentLoaded, and Reset undoes
 * this. A mouse press picks the markup annotation under the cursor, a left-button drag picks each
 * markup annotation that overlaps the selected text, and a left release over a non-empty selection
 * shows the button beside the cursor. The picked annotations are held as (page index, annotation
 * index) pairs, which are shared by border rendering, the button commands and Delete handling.
 */
using PelroDor.Pdf;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Annotations;
using PelroDor.Pdf.Wpf;
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.EditTools;
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.Extensions;
using PelroDor.Pdf.Wpf.PdfEdit;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Torlavex.AppBase;
using TorlaVex.AccountPay;

namespace PdfTabPlug.PdfEditPlugs
{
    /// <summary>
    /// Editing tool that owns the selection state and the overlay elements described at the top,
    /// and that also offers hit-test helpers for lines, ellipses, rectangles and image objects.
    /// </summary>
    public class SelectEditTool : EditTool
    {
        /// <summary>
        /// Set in Initialize only when the context's editor is a PdfEditor, and null after Reset;
        /// the handlers and helpers below use it directly, so they assume Initialize has attached
        /// an editor.
        /// </summary>
        private PdfEditor _pdfEditor;
        /// <summary>
        /// Injected text tool that does the actual text selection, search and page text-area
        /// caching; this class forwards mouse events to it and reads its current selection.
        /// </summary>
        private readonly TextAreaEditToolV4 _textAreaEditTool;
        /// <summary>
        /// Each layer's Name is set to its enum name so that Layer_Rendering can tell layers apart
        /// by name when a single handler serves them all.
        /// </summary>
        private readonly IDictionary<LayerNames, CustomDrawLayer> _layers = new Dictionary<LayerNames, CustomDrawLayer>()
        {
            {LayerNames.PdfObjectBorderLayer, new CustomDrawLayer(){Name = nameof(LayerNames.PdfObjectBorderLayer)} },
        };
        /// <summary>
        /// The button instance is created once and reused: it is collapsed or shown, never
        /// recreated.
        /// </summary>
        private readonly IDictionary<UserControlNames, UserControl> _controls = new Dictionary<UserControlNames, UserControl>()
        {
            {UserControlNames.TextEditButton, new PdfTextEditButton() },
        };
        /// <summary>
        /// Selection is stored as indices rather than annotation objects, so the renderer re-checks
        /// both indices against the live document before it uses them.
        /// </summary>
        private readonly List<(int pageIndex, int annotIndex)> _selectedAnnots = new List<(int pageIndex, int annotIndex)>();
        /// <summary>
        /// Kept so that Btn_SizeChanged can re-place the button at the latest release point once
        /// the button's real size is known.
        /// </summary>
        private Point _lastMouseUpPoint;
        /// <summary>
        /// Callback that EditText invokes to hand over to text editing; it may be left null.
        /// </summary>
        public Action SetTextEditAction { get; set; }
        public SelectEditTool(TextAreaEditToolV4 textEditTool)
        {
            _textAreaEditTool = textEditTool;
        }
        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            // The as-cast yields null for any other editor type, and then no layers or controls
            // are attached, although the text tool is still initialized below.
            _pdfEditor = initializeContext.PdfEditor as PdfEditor;
            if (_pdfEditor != null)
            {
                _pdfEditor.DocumentLoaded += _pdfEditor_DocumentLoaded;

                foreach (var kvp in _layers)
                {
                    // The Contains check keeps a repeated Initialize without Reset from adding the
                    // layer twice and from subscribing Rendering twice.
                    if (!_pdfEditor.Children.Contains(kvp.Value))
                    {
                        kvp.Value.Rendering += Layer_Rendering;
                        _pdfEditor.Children.Add(kvp.Value);
                    }
                }
                foreach (var kvp in _controls)
                {
                    if (!_pdfEditor.Children.Contains(kvp.Value))
                    {
                        // The button starts collapsed and becomes visible only through
                        // ShowPdfTextEditButton after a text selection.
                        kvp.Value.Visibility = Visibility.Collapsed;
                        _pdfEditor.Children.Add(kvp.Value);
                    }
                }
            }

            //文字选择器
            _textAreaEditTool.ClearPageTextAreasCache();
            // The cache is cleared first so the text tool rebuilds page text areas for this
            // editor, and it is then switched to selection mode.
            _textAreaEditTool.Initialize(new EditToolInitializeContext(initializeContext.PdfEditor));
            _textAreaEditTool.SelectionMode = true;
        }
        public override void Reset()
        {
            if (_pdfEditor != null)
            {
                // Mirrors Initialize step by step, so that a later Initialize starts from a clean
                // set of children and handlers.
                _pdfEditor.DocumentLoaded -= _pdfEditor_DocumentLoaded;
                foreach (var kvp in _layers)
                {
                    if (_pdfEditor.Children.Contains(kvp.Value))
                    {
                        // Rendering is detached only from layers that are actually attached, which
                        // matches how Initialize subscribed.
                        kvp.Value.Rendering -= Layer_Rendering;
                        _pdfEditor.Children.Remove(kvp.Value);
                    }
                }
                foreach (var kvp in _controls)
                {
                    if (_pdfEditor.Children.Contains(kvp.Value))
                    {
                        _pdfEditor.Children.Remove(kvp.Value);
                    }
                }
                _pdfEditor = null;
            }
            _pdfEditor = null;

            //文字选择器
            _textAreaEditTool.ClearTextSelection();
            _textAreaEditTool.Reset();
        }

        private void _pdfEditor_DocumentLoaded(object sender, EventArgs e)
        {
            // A newly loaded document makes the selection data stored on the button meaningless,
            // so the button is hidden.
            HidePdfTextEditButton();
        }
        public override void OnPagesRendered(PagesRenderedContext context)
        {
            // The text tool paints its selection first; LayerRender with no names then invalidates
            // every custom layer.
            _textAreaEditTool.OnPagesRendered(context);
            LayerRender();
            base.OnPagesRendered(context);
        }
        public override void OnPageContentChanged(PageContentChangedEventArgs args)
        {
            // After page content changes, the text-area cache is dropped and rebuilt so that later
            // selections match the new content.
            _textAreaEditTool.ClearPageTextAreasCache();
            _textAreaEditTool.UpdatePageTextAreasCache();
            base.OnPageContentChanged(args);
        }
        public override void OnMouseDown(MouseButtonEventArgs args)
        {
            // Events whose Source is another element, such as the floating button, are ignored
            // here.
            if (args.Source != _pdfEditor)
                return;

            //文字选择器
            _textAreaEditTool.ClearTextSelection();
            _textAreaEditTool.RenderTextSelection();
            _textAreaEditTool.OnMouseDown(args);

            Point clientPoint = args.GetPosition(_pdfEditor);
            // Only text-markup annotations are hit-tested; a click on anything else gives null.
            var annot = GetAnnotationWithPoint(_pdfEditor, clientPoint);
            // A click replaces the previous selection, and a click on empty space leaves the list
            // empty, which removes the outlines on the redraw below.
            _selectedAnnots.Clear();
            if (annot != null)
            {
                // The index is the annotation's position in its page list; for example, the third
                // annotation on the first page is stored as (0, 2).
                var ann = (annot.Page.PageIndex, annot.Page.Annots.IndexOf(annot));
                if (!_selectedAnnots.Contains(ann))
                {
                    _selectedAnnots.Add(ann);
                }
            }
            LayerRender(LayerNames.PdfObjectBorderLayer);
        }
        public override void OnMouseMove(MouseEventArgs args)
        {
            if (args.Source != _pdfEditor)
                return;

            //文字选择器
            _textAreaEditTool.OnMouseMove(args);
            if (args.LeftButton == MouseButtonState.Pressed)//鼠标左键按下
            {
                // These rects are in page coordinates, the same space as the annotations' quad
                // points they are matched against.
                var rects = _textAreaEditTool.GetSelectedTextHighlightFSRects();
                var page = _textAreaEditTool.GetSelectedTextPage();
                _selectedAnnots.Clear();
                // An empty drag selection leaves the list cleared; the border layer is redrawn
                // either way, so outlines of annotations no longer selected go.
                if (rects.Length > 0)
                {
                    // Enumerates lazily; for example, a drag across two highlighted lines yields
                    // both highlight annotations, each once.
                    foreach (var annot in GetTextMarkupAnnotationWithRects(page, rects))
                    {
                        _selectedAnnots.Add((annot.Page.PageIndex, annot.Page.Annots.IndexOf(annot)));
                    }
                }
                LayerRender(LayerNames.PdfObjectBorderLayer);
            }
        }
        public override void OnMouseUp(MouseButtonEventArgs args)
        {
            if (args.Source != _pdfEditor)
                return;

            // The button is hidden unless a left-button release leaves a usable selection, so a
            // right-click release also hides it.
            var hideEditButton = true;
            Point clientPoint = args.GetPosition(_pdfEditor);
            // Stored before the button check so that a later size change repositions the button at
            // this release.
            _lastMouseUpPoint = clientPoint;
            if (args.ChangedButton == MouseButton.Left)//鼠标左键
            {
                //文字选择器
                _textAreaEditTool.OnMouseUp(args);
                var selectedText = _textAreaEditTool.GetSelectedText();
                var fsrects = _textAreaEditTool.GetSelectedTextHighlightFSRects();
                var page = _textAreaEditTool.GetSelectedTextPage();
                // All four are needed: text for copying, rects for highlight and underline, and
                // the page for its index.
                if (!string.IsNullOrEmpty(selectedText) && fsrects != null && fsrects.Length > 0 && page != null)
                {
                    // The selection is captured here and later stored in the button's Tag, so a
                    // click acts on the selection as it was at release.
                    var data = new PdfTextEditButtonData()
                    {
                        PageIndex = page.PageIndex,
                        SelectedText = selectedText,
                        SelectedTextRects = fsrects
                    };
                    ShowPdfTextEditButton(clientPoint, data);
                    hideEditButton = false;
                }
            }
            if (hideEditButton)
            {
                HidePdfTextEditButton();
            }
        }
        public override void OnPreviewKeyDown(KeyEventArgs args)
        {
            // Delete removes the selected annotations from the document; the key is still passed
            // to the base handler at the end.
            if (args.Key == Key.Delete)
            {
                ClearSelectedAnnots();
            }
            // Keyboard.IsKeyDown reads the live state of either Ctrl key, because the event's Key
            // holds only the C key.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                if (args.Key == Key.C)
                {
                    var text = _textAreaEditTool.GetSelectedText();
                    char[] chars = text.ToCharArray();
                    // Non-VIP users get only the first three characters: for example, "abcdef"
                    // puts "abc" on the clipboard and shows a pop-up, while "abc" is copied whole;
                    // counts are in UTF-16 chars.
                    if (AppManager.Current.Account.User.IsVip)
                    {
                        Clipboard.SetText(text);
                    }
                    else
                    {
                        if (chars.Length > 3)
                        {
                            PayHelper.Instance.ShowPopUpView("Ctrl+C", "非VIP只能复制三个字", "Main");
                            var result = new string(chars, 0, 3);
                            Clipboard.SetText(result);
                        }
                        else
                        {
                            Clipboard.SetText(text);
                        }
                    }

                }
            }

            // Every key, including Delete and Ctrl+C, is passed on to the base handler.
            base.OnPreviewKeyDown(args);
        }
        private void Layer_Rendering(object sender, DrawingContext e)
        {
            // The names come from the _layers initializer; a layer with any other name draws
            // nothing.
            if (sender is CustomDrawLayer layer)
            {
                switch (layer.Name)
                {
                    case nameof(LayerNames.PdfObjectBorderLayer):
                        PdfObjectBorderLayer_Rendering(e);
                        break;
                }
            }
        }
        private void PdfObjectBorderLayer_Rendering(DrawingContext e)
        {
            if (_selectedAnnots.Count == 0)
                return;

            foreach (var selectedAnnot in _selectedAnnots)
            {
                // When an entry's page is not in the visible page list, the method returns,
                // skipping this entry and any entries after it.
                if (!_pdfEditor.VisiblePageIndexList.Contains(selectedAnnot.pageIndex))
                {
                    return;
                }

                // Stored indices can be out of range after annotations are deleted or the document
                // changes, so such entries are skipped.
                if (selectedAnnot.pageIndex < 0 || selectedAnnot.pageIndex >= _pdfEditor.Document.Pages.Count)
                    continue;

                var page = _pdfEditor.Document.Pages[selectedAnnot.pageIndex];

                if (selectedAnnot.annotIndex < 0 || selectedAnnot.annotIndex >= page.Annots.Count)
                    continue;

                var annot = page.Annots[selectedAnnot.annotIndex];

                // A markup annotation gives one rect per quad, so a highlight spanning two lines
                // is outlined as two boxes.
                foreach (var pageRect in GetAnnotRects(annot))
                {
                    var clientRect = _pdfEditor.PageToClientRect(annot.Page.PageIndex, pageRect);
                    // Each outline is a red dashed pen one unit wide, with dashes and gaps four
                    // units long.
                    e.DrawRectangle(null, new Pen(Brushes.Red, 1) { DashStyle = new DashStyle(new[] { 4.0 }, 0) }, clientRect);
                }
            }
        }
        /// <summary>
        /// With no names every layer is invalidated, and with names only the matching layers are;
        /// names missing from _layers are ignored. Invalidation makes WPF raise Rendering later,
        /// which reaches Layer_Rendering.
        /// </summary>
        private void LayerRender(params LayerNames[] names)
        {
            if (names.Length == 0)
            {
                foreach (var kvp in _layers)
                {
                    kvp.Value.InvalidateVisual();
                }
            }
            else
            {
                foreach (var name in names)
                {
                    if (_layers.TryGetValue(name, out var layer))
                    {
                        layer.InvalidateVisual();
                    }
                }
            }
        }
        /// <summary>
        /// 获取满足任意rect相交的markup注释
        /// </summary>
        /// <param name="page"></param>
        /// <param name="rects"></param>
        /// <returns></returns>
        public IEnumerable<PdfTextMarkupAnnotation> GetTextMarkupAnnotationWithRects(PdfPage page, FS_RECTF[] rects)
        {
            // Null or empty rects yield nothing, so callers need no null check on the result.
            if (rects == null || rects.Length == 0)
                yield break;

            foreach (var annot in page.Annots)
            {
                if (!(annot is PdfTextMarkupAnnotation markupAnnot))
                    continue;
                // Matching stops at the first quad rect that touches any selection rect, so an
                // annotation is yielded at most once even when several of its quads match.
                foreach (var rect in PdfEx.GetQuadPointsRects(markupAnnot.QuadPoints))
                {
                    if (rects.Any(p => p.Intersect(rect, 1f)))
                    {
                        yield return markupAnnot;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 获取满足point的markup注释
        /// </summary>
        /// <param name="pdfEditor"></param>
        /// <param name="clientPoint"></param>
        /// <returns></returns>
        public PdfAnnotation GetAnnotationWithPoint(PdfEditor pdfEditor, Point clientPoint)
        {
            // Returns null when there is no editor or no document loaded.
            if (pdfEditor?.Document == null)
                return null;
            // PointInPage gives -1 for a point outside every page, and the method then returns
            // null.
            var pageIndex = pdfEditor.PointInPage(clientPoint);
            if (pageIndex > -1)
            {
                var page = pdfEditor.Document.Pages[pageIndex];
                // Converting to page coordinates puts the point in the same space as QuadPoints.
                var pagePoint = pdfEditor.ClientToPage(pageIndex, clientPoint);
                // Annotations are scanned in list order, so when markup annotations overlap, the
                // one with the lowest index wins.
                foreach (var annot in page.Annots)
                {
                    if (!(annot is PdfTextMarkupAnnotation markupAnnot))
                        continue;
                    if (PdfEx.GetQuadPointsRects(markupAnnot.QuadPoints).Any(p => p.Contains(pagePoint)))
                    {
                        return markupAnnot;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Projects the point onto the segment. For start (0,0), end (10,0) and point (5,1): t=50
        /// and length²=100, so the closest point is (5,0) and the distance is 1; with lineWidth 2
        /// and threshold 0.5 the limit is 1.5, so the result is true. Point (12,0) gives
        /// t=120&gt;100, so it is false whatever the width.
        /// </summary>
        public bool IsPointOnLine(FS_POINTF point, FS_POINTF lineStart, FS_POINTF lineEnd, float lineWidth, float threshold)
        {
            // 计算向量
            var dotX = point.X - lineStart.X;
            var dotY = point.Y - lineStart.Y;

            var lineDirectionX = lineEnd.X - lineStart.X;
            var lineDirectionY = lineEnd.Y - lineStart.Y;

            // 计算点到线段的投影
            var t = dotX * lineDirectionX + dotY * lineDirectionY;
            // t and lineLengthSquared are both squared-length quantities, so comparing them tests
            // whether the projection falls between the endpoints without taking a square root.
            var lineLengthSquared = lineDirectionX * lineDirectionX + lineDirectionY * lineDirectionY;

            // 检查点的投影是否在线段上
            var isPointceBetweenLinestartAndLineend = true;
            if (t < 0 || t > lineLengthSquared)
            {
                isPointceBetweenLinestartAndLineend = false;
            }

            if (isPointceBetweenLinestartAndLineend)
            {
                // 点在线段的投影范围内
                if (lineLengthSquared != 0) // 线段不是一个点
                {
                    var projectionRatio = t / lineLengthSquared;
                    var closestPointX = lineStart.X + projectionRatio * lineDirectionX;
                    var closestPointY = lineStart.Y + projectionRatio * lineDirectionY;
                    // 计算点到投影点的距离
                    var distance = (float)Math.Sqrt((point.X - closestPointX) * (point.X - closestPointX) + (point.Y - closestPointY) * (point.Y - closestPointY));
                    return distance <= lineWidth / 2 + threshold;
                }
                else
                {
                    // 线段起点和终点相同的情况（退化线段）
                    var distanceToStart = (float)Math.Sqrt((point.X - lineStart.X) * (point.X - lineStart.X) + (point.Y - lineStart.Y) * (point.Y - lineStart.Y));
                    return distanceToStart <= lineWidth / 2 + threshold;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 椭圆
        /// </summary>
        /// <param name="point"></param>
        /// <param name="rect"></param>
        /// <param name="lineWidth"></param>
        /// <param name="threshold"></param>
        /// <param name="isFillBackground"></param>
        /// <returns></returns>
        public bool IsPointOnEllipse(FS_POINTF point, FS_RECTF rect, float lineWidth, float threshold, bool isFillBackground)
        {
            // The centre is taken from the left and bottom edges plus half the width and height.
            var centerX = rect.left + rect.Width / 2f;
            var centerY = rect.bottom + rect.Height / 2f;
            // The outer radii are enlarged by threshold; value ≤ 1 means the point lies inside
            // that enlarged ellipse. For a 20×10 rect with threshold 1, a=11 and b=6.
            var a = rect.Width / 2 + threshold;
            var b = rect.Height / 2 + threshold;
            var value = Math.Pow(point.X - centerX, 2) / Math.Pow(a, 2) + Math.Pow(point.Y - centerY, 2) / Math.Pow(b, 2);
            if (value > 1)
            {
                return false;
            }
            else
            {
                // A filled ellipse counts any point inside the outer ellipse as a hit.
                if (isFillBackground)
                {
                    return true;
                }
                else
                {
                    // For an outline, the inner ellipse is shrunk by lineWidth plus threshold, and
                    // a hit needs value ≥ 1 there, so points in the ring between the two ellipses
                    // count; for example, the centre gives 0 and is not a hit.
                    var a1 = rect.Width / 2 - lineWidth - threshold;
                    var b1 = rect.Height / 2 - lineWidth - threshold;
                    value = Math.Pow(point.X - centerX, 2) / Math.Pow(a1, 2) + Math.Pow(point.Y - centerY, 2) / Math.Pow(b1, 2);
                    if (value >= 1)
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
        }
        public bool IsPointOnRect(FS_POINTF point, FS_RECTF rect, float lineWidth, float threshold, bool isFillBackground)
        {
            // The outer test uses GetSurroundingRect with threshold, and the inner test below uses
            // it with the negative of lineWidth plus threshold.
            if (!rect.GetSurroundingRect(threshold).Contains(point))
            {
                return false;
            }
            else
            {
                if(isFillBackground)
                {
                    return true;
                }
                else
                {
                    var rectThreshold = lineWidth + threshold;
                    // A rect too narrow or too short to have an interior past the border band
                    // counts wholly as a hit; for example, lineWidth 2 and threshold 1 give 3, so
                    // a rect 5 wide (5 ≤ 6) always hits.
                    if (rect.Width <= rectThreshold * 2 || rect.Height <= rectThreshold * 2)
                    {
                        return true;
                    }
                    else if (!rect.GetSurroundingRect(-rectThreshold).Contains(point))
                    {
                        return true;
                    }
                    else
                        return false;
                }
            }
        }
        public IEnumerable<FS_RECTF> GetAnnotRects(PdfAnnotation annot)
        {
            // A null annotation yields no rects.
            if (annot == null)
                yield break;

            if (annot is PdfTextMarkupAnnotation markupAnnot)
            {
                foreach (var rect in PdfEx.GetQuadPointsRects(markupAnnot.QuadPoints))
                {
                    yield return rect;
                }
            }
            else
            {
                // Annotations other than text markup are represented by their single bounding
                // Rectangle.
                yield return annot.Rectangle;
            }
        }
        public PdfPageObject GetPageObjectWithPoint(Point clientPoint)
        {
            var pageIndex = _pdfEditor.PointInPage(clientPoint);
            if (pageIndex > -1)
            {
                var page = _pdfEditor.Document.Pages[pageIndex];
                var pagePoint = _pdfEditor.ClientToPage(pageIndex, clientPoint);
                // Walks backwards because later page objects are painted over earlier ones, so the
                // topmost image under the point is returned; only image objects are considered.
                for (var i = page.PageObjects.Count - 1; i >= 0; i--)
                {
                    var pageObj = page.PageObjects[i];
                    if (pageObj is PdfImageObject imageObject)
                    {
                        if (imageObject.BoundingBox.Contains(pagePoint))
                        {
                            return imageObject;
                        }
                    }
                }
            }
            return null;
        }


        //文字选择器
        #region //文字选择器
        /// <summary>
        /// 文本搜索,返回搜索结果
        /// </summary>
        /// <param name="text"></param>
        /// <param name="stringComparison"></param>
        /// <param name="onlyCurrentPage"></param>
        /// <returns></returns>
        public PdfTextSearchResult Search(string text, StringComparison stringComparison, bool onlyCurrentPage)
        {
            // The button is a WPF element, so hiding it goes through the UI dispatcher; the search
            // itself runs on the calling thread.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                HidePdfTextEditButton();
            });
            return _textAreaEditTool.Search(text, stringComparison, onlyCurrentPage);
        }
        /// <summary>
        /// 判断是否与本次查找结果相同
        /// </summary>
        /// <param name="searchResult"></param>
        /// <returns></returns>
        public bool SearchResultIsChanged(PdfTextSearchResult searchResult)
        {
            return _textAreaEditTool.SearchResultIsChanged(searchResult);
        }
        /// <summary>
        /// 通过搜索结果选择文本
        /// </summary>
        /// <param name="searchResult"></param>
        public void SelectText(PdfTextSearchResult searchResult)
        {
            // The button is hidden after the new selection because its Tag holds the previous
            // selection's data.
            _textAreaEditTool.SelectText(searchResult);
            HidePdfTextEditButton();
        }
        #endregion
        #region //修改文字按钮
        /// <summary>
        /// Snapshot of one selection that is carried in the button's Tag from release to click.
        /// </summary>
        private class PdfTextEditButtonData
        {
            public Int32 PageIndex { get; set; }
            public String SelectedText { get; set; }
            public FS_RECTF[] SelectedTextRects { get; set; }
        }
        private void ShowPdfTextEditButton(Point point, PdfTextEditButtonData data)
        {
            // Paired with HidePdfTextEditButton, which sets it back to true, so it is false
            // exactly while the button is shown.
            _pdfEditor.MakeVisibleMethodEnabled = false;
            var btn = _controls[UserControlNames.TextEditButton] as PdfTextEditButton;
            btn.Opacity = 1;
            // Z-index 999 keeps the button above the custom layers and the other editor children.
            Panel.SetZIndex(btn, 999);
            if (btn == null)
                return;
            btn.Tag = data;
            // Handlers are attached only when the button goes from hidden to visible; removing
            // them first keeps repeated shows from stacking duplicate handlers.
            if (btn.Visibility != Visibility.Visible)
            {
                btn.Visibility = Visibility.Visible;
                btn.PdfTextEditButtonClick -= Btn_PdfTextEditButtonClick;
                btn.SizeChanged -= Btn_SizeChanged;
                btn.PdfTextEditButtonClick += Btn_PdfTextEditButtonClick;
                btn.SizeChanged += Btn_SizeChanged;
            }
            // Placement runs on every call, so a new selection while the button is open moves it.
            SetPdfTextEditButtonLocation(btn, point);
        }
        private void SetPdfTextEditButtonLocation(PdfTextEditButton btn, Point point)
        {
            // 将按钮置于光标右上方
            double newX = point.X + 16;
            // Offsets 16 right and 48 up, then clamps to the editor. For example, with an editor
            // 800 wide, a 120×40 button and a release at (790,20): x=806 overflows to 680, and
            // y=-28 clamps to 0.
            double newY = point.Y - 48;

            // 水平方向超出画布时，贴齐画布边缘
            if (newX < 0)
            {
                newX = 0;
            }
            else if (newX + btn.ActualWidth > _pdfEditor.ActualWidth)
            {
                newX = _pdfEditor.ActualWidth - btn.ActualWidth;
            }

            // 再次检查按钮是否超出画布边界（垂直方向）
            if (newY < 0)
            {
                newY = 0;
            }
            else if (newY + btn.ActualHeight > _pdfEditor.ActualHeight)
            {
                newY = _pdfEditor.ActualHeight - btn.ActualHeight;
            }

            // 设置按钮位置
            btn.RenderTransform = new TranslateTransform(newX, newY);
        }
        private void HidePdfTextEditButton()
        {
            // Restored here, whether or not the button was visible.
            _pdfEditor.MakeVisibleMethodEnabled = true;
            var btn = _controls[UserControlNames.TextEditButton] as PdfTextEditButton;
            if (btn == null)
                return;
            // Clearing Tag drops the reference to the old selection's rects and text.
            btn.Tag = null;
            if (btn.Visibility != Visibility.Collapsed)
            {
                btn.Visibility = Visibility.Collapsed;
                // Handlers are detached only on the visible-to-collapsed transition, matching
                // where ShowPdfTextEditButton attaches them.
                btn.PdfTextEditButtonClick -= Btn_PdfTextEditButtonClick;
                btn.SizeChanged -= Btn_SizeChanged;
            }
        }
        private void Btn_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // ActualWidth and ActualHeight can still be 0 when the button is first placed, so the
            // placement is repeated once the real size arrives.
            var btn = _controls[UserControlNames.TextEditButton] as PdfTextEditButton;
            if (btn == null)
                return;
            SetPdfTextEditButtonLocation(btn, _lastMouseUpPoint);
        }
        private void Btn_PdfTextEditButtonClick(object sender, PdfTextEditButtonClickEventArgs e)
        {
            var btn = sender as PdfTextEditButton;
            var data = btn.Tag as PdfTextEditButtonData;
            Point mousePosition = System.Windows.Input.Mouse.GetPosition(btn);
            // Uses the pointer position relative to the button, so a command arriving while the
            // pointer is outside the button's bounds does nothing.
            if (mousePosition.X < 0 || mousePosition.Y < 0 || mousePosition.X > btn.ActualWidth || mousePosition.Y > btn.ActualHeight)
            {
                return;
                // 鼠标位置不在矩形区域内
            }
            // The page index is checked again because the document may have changed since the
            // selection was captured.
            if (data.PageIndex < 0 || data.PageIndex >= _pdfEditor.Document.Pages.Count)
                return;
            var page = _pdfEditor.Document.Pages[data.PageIndex];
            // 鼠标位置在矩形区域内
            switch (e.Command)
            {
                case "EditText":
                    EditText();
                    break;
                case "HighLightText":
                    // Acts only when rects exist and the first argument is a SolidColorBrush,
                    // whose ARGB channels are turned into an FS_COLOR in the same order.
                    if (data.SelectedTextRects != null && data.SelectedTextRects.Length > 0 && e.Args.Length > 0 && e.Args[0] is SolidColorBrush highLightBrush)
                    {
                        PdfEx.Ex_Highlight(_pdfEditor, page.PageIndex, data.SelectedTextRects, new FS_COLOR(highLightBrush.Color.A, highLightBrush.Color.R, highLightBrush.Color.G, highLightBrush.Color.B));
                        // Selects the page's last annotation, taken to be the one just added, so
                        // it is outlined, and then refreshes the layout.
                        SelectLastAnnot(page);
                        _pdfEditor.UpdateDocLayout();
                    }
                    break;
                case "UnderlineText":
                    if (data.SelectedTextRects != null && data.SelectedTextRects.Length > 0 && e.Args.Length > 0 && e.Args[0] is SolidColorBrush underlineBrush)
                    {
                        PdfEx.Ex_Underline(_pdfEditor, page.PageIndex, data.SelectedTextRects, new FS_COLOR(underlineBrush.Color.A, underlineBrush.Color.R, underlineBrush.Color.G, underlineBrush.Color.B));
                        SelectLastAnnot(page);
                        _pdfEditor.UpdateDocLayout();
                    }
                    break;
                case "CopyText":
                    if (data.SelectedText != null)
                        {
                        // Any exception from the account lookup or the clipboard is caught and
                        // ignored, so the copy command has no other effect.
                        try
                        {
                            char[] chars = data.SelectedText.ToCharArray();
                            if (AppManager.Current.Account.User.IsVip)
                            {
                                Clipboard.SetText(data.SelectedText);
                            }
                            else
                            {
                                if (chars.Length > 3)
                                {
                                    PayHelper.Instance.ShowPopUpView("复制", "非VIP只能复制三个字", "Main");
                                    var result = new string(chars, 0, 3);
                                    Clipboard.SetText(result);
                                }
                                else
                                {
                                    Clipboard.SetText(data.SelectedText);
                                }
                            }

                        }
                        catch (Exception)
                        {

                        }
                    }
                    
                    break;
                case "ClearSelectedAnnots":
                    ClearSelectedAnnots();
                    break;
            }

        }
        private void SelectLastAnnot(PdfPage page)
        {
            _selectedAnnots.Clear();
            // For example, a page that holds four annotations after a highlight has (pageIndex, 3)
            // selected.
            var annot = page.Annots.LastOrDefault();
            if (annot != null)
            {
                _selectedAnnots.Add((annot.Page.PageIndex, annot.Page.Annots.Count - 1));
            }
        }
        #endregion




        /// <summary>
        /// Hides the button, hands over to the editing callback, and then drops and repaints the
        /// text selection.
        /// </summary>
        private void EditText()
        {
            HidePdfTextEditButton();
            SetTextEditAction?.Invoke();

            _textAreaEditTool.ClearTextSelection();
            _textAreaEditTool.RenderTextSelection();
        }
        private void ClearSelectedAnnots()
        {
            // With nothing selected, the method returns without touching the document.
            if (_selectedAnnots.Count == 0)
                return;
            try
            {
                // Every path that fills the list adds annotations from one page, so the first
                // entry's page index is used for all of them.
                var pageIndex = _selectedAnnots.First().pageIndex;
                var annotIndexs = _selectedAnnots.Select(p => p.annotIndex).ToArray();
                // The indices are copied to an array before the list is cleared, so the redraw
                // below finds no stale entries to outline.
                _selectedAnnots.Clear();
                PdfEx.Ex_DeleteAnnots(_pdfEditor, pageIndex, annotIndexs);
                LayerRender(LayerNames.PdfObjectBorderLayer);
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Keys for _layers; each value's Name must match the case labels in Layer_Rendering.
        /// </summary>
        private enum LayerNames
        {
            PdfObjectBorderLayer
        }
        /// <summary>
        /// Key for the overlay controls held in _controls.
        /// </summary>
        private enum UserControlNames
        {
            TextEditButton
        }

    }
}
