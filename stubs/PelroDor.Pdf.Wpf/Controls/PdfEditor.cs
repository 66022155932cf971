// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
// Edits are transactions done on the PelroDor.Pdf.Net model, kept for undo and redo.
using PelroDor.Pdf.Wpf.EditTools;
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.PdfEdit;
using PelroDor.Pdf.Wpf.Plugins;
using PelroDor.Pdf.Wpf.Transactions;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.Controls
{
    /// <summary>
    /// The viewer with an edit tool that gets the mouse and keys, plug-ins told of each page drawn,
    /// and an undo/redo history of transactions.
    /// </summary>
    public class PdfEditor : PdfViewer
    {
        private readonly Stack<ITransaction> _undoStack = new Stack<ITransaction>();
        private readonly Stack<ITransaction> _redoStack = new Stack<ITransaction>();
        private readonly CustomDrawLayer _overlayLayer = new CustomDrawLayer { Name = "OverlayLayer" };
        private OverlayShape _previewOverlay;

        public static readonly DependencyProperty EditToolProperty = DependencyProperty.Register(
            nameof(EditTool), typeof(IEditTool), typeof(PdfEditor), new PropertyMetadata(null, OnEditToolChanged));

        public static readonly DependencyProperty MouseModeProperty = DependencyProperty.Register(
            nameof(MouseMode), typeof(MouseModes), typeof(PdfEditor), new PropertyMetadata(MouseModes.ScrollViewer, OnMouseModeChanged));

        public PdfEditor()
        {
            Plugins.CollectionChanged += Plugins_CollectionChanged;
            _overlayLayer.Rendering += OverlayLayer_Rendering;
            Children.Add(_overlayLayer);
        }

        public event EventHandler CanUndoChanged;

        public event EventHandler CanRedoChanged;

        public event EventHandler<TransactionDoneEventArgs> Redone;

        public event EventHandler<TransactionUndoneEventArgs> Undone;

        public IEditTool EditTool
        {
            get => (IEditTool)GetValue(EditToolProperty);
            set => SetValue(EditToolProperty, value);
        }

        public MouseModes MouseMode
        {
            get => (MouseModes)GetValue(MouseModeProperty);
            set => SetValue(MouseModeProperty, value);
        }

        public ObservableCollection<PdfEditorPlugin> Plugins { get; } = new ObservableCollection<PdfEditorPlugin>();

        /// <summary>
        /// What the draw, note and image tools added over the pages; not written into the PDF.
        /// </summary>
        public List<OverlayShape> Overlays { get; } = new List<OverlayShape>();

        /// <summary>
        /// The shape a tool is drawing, shown until it is added or dropped.
        /// </summary>
        public OverlayShape PreviewOverlay
        {
            get => _previewOverlay;
            set
            {
                _previewOverlay = value;
                _overlayLayer.InvalidateVisual();
            }
        }

        public bool CanUndo => _undoStack.Count > 0;

        public bool CanRedo => _redoStack.Count > 0;

        private static void OnEditToolChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var editor = (PdfEditor)d;
            (e.OldValue as IEditTool)?.Reset();
            (e.NewValue as IEditTool)?.Initialize(new EditToolInitializeContext(editor));
        }

        private static void OnMouseModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PdfEditor)d).Cursor = (MouseModes)e.NewValue == MouseModes.HandTool ? Cursors.Cross : null;
        }

        private void Plugins_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (PdfEditorPlugin plugin in e.OldItems)
                    plugin.Reset();
            if (e.NewItems != null)
                foreach (PdfEditorPlugin plugin in e.NewItems)
                    plugin.Initialize(new PdfEditorPluginInitializeContext(this));
        }

        /// <summary>
        /// A new document starts with an empty history.
        /// </summary>
        protected override void OnDocumentChanged()
        {
            Overlays.Clear();
            ClearHistory(_undoStack, CanUndoChanged);
            ClearHistory(_redoStack, CanRedoChanged);
        }

        private void ClearHistory(Stack<ITransaction> stack, EventHandler changed)
        {
            if (stack.Count == 0)
                return;

            stack.Clear();
            changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Does the transaction on the document and keeps it for Undo; it ends what could be redone.
        /// </summary>
        public void PushTransaction(ITransaction transaction)
        {
            if (Document == null || transaction == null)
                return;

            transaction.Do(Document);
            var couldUndo = CanUndo;
            _undoStack.Push(transaction);
            ClearHistory(_redoStack, CanRedoChanged);
            if (!couldUndo)
                CanUndoChanged?.Invoke(this, EventArgs.Empty);
            OnTransactionApplied(transaction);
        }

        public void Undo()
        {
            if (Document == null || !CanUndo)
                return;

            var transaction = _undoStack.Pop();
            transaction.Undo(Document);
            _redoStack.Push(transaction);
            if (!CanUndo)
                CanUndoChanged?.Invoke(this, EventArgs.Empty);
            if (_redoStack.Count == 1)
                CanRedoChanged?.Invoke(this, EventArgs.Empty);
            OnTransactionApplied(transaction);
            Undone?.Invoke(this, new TransactionUndoneEventArgs(transaction));
        }

        public void Redo()
        {
            if (Document == null || !CanRedo)
                return;

            var transaction = _redoStack.Pop();
            transaction.Do(Document);
            _undoStack.Push(transaction);
            if (!CanRedo)
                CanRedoChanged?.Invoke(this, EventArgs.Empty);
            if (_undoStack.Count == 1)
                CanUndoChanged?.Invoke(this, EventArgs.Empty);
            OnTransactionApplied(transaction);
            Redone?.Invoke(this, new TransactionDoneEventArgs(transaction));
        }

        private void OnTransactionApplied(ITransaction transaction)
        {
            EditTool?.OnPageContentChanged(new PageContentChangedEventArgs());
            UpdateDocLayout();
        }

        private void OverlayLayer_Rendering(object sender, DrawingContext dc)
        {
            var shapes = PreviewOverlay == null ? Overlays : Overlays.Concat(new[] { PreviewOverlay });
            foreach (var shape in shapes.Where(p => VisiblePageIndexList.Contains(p.PageIndex) && p.Points.Length > 1).ToList())
            {
                var points = shape.Points.Select(p => PageToClient(shape.PageIndex, p)).ToArray();
                var pen = new Pen(new SolidColorBrush(shape.Stroke), shape.Width * Scale);
                var fill = new SolidColorBrush(shape.Fill);
                var rect = new Rect(points[0], points[1]);
                switch (shape.Kind)
                {
                    case "Rect":
                    case "Note":
                        dc.DrawRectangle(fill, pen, rect);
                        break;
                    case "Ellipse":
                        dc.DrawEllipse(fill, pen, new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2), rect.Width / 2, rect.Height / 2);
                        break;
                    case "Image":
                        dc.DrawImage(shape.Image, rect);
                        break;
                    default:
                        for (int i = 1; i < points.Length; i++)
                            dc.DrawLine(pen, points[i - 1], points[i]);
                        if (shape.Kind == "Arrow")
                            DrawArrowHead(dc, pen, points[0], points[1]);
                        break;
                }
            }
        }

        private static void DrawArrowHead(DrawingContext dc, Pen pen, Point from, Point to)
        {
            var direction = from - to;
            if (direction.Length == 0)
                return;

            direction.Normalize();
            direction *= 6 + pen.Thickness * 3;
            foreach (var angle in new[] { 30.0, -30.0 })
                dc.DrawLine(pen, to, to + new RotateTransform(angle).Value.Transform(direction));
        }

        protected override void OnPageRendered()
        {
            foreach (var plugin in Plugins)
                plugin.RenderPage(new RenderPageContext());
        }

        protected override void OnPagesRendered()
        {
            EditTool?.OnPagesRendered(new PagesRenderedContext());
        }

        // The tool gets only what is pressed on the editor itself, not on the controls over it.
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Source != this)
                return;

            Focus();
            CaptureMouse();
            EditTool?.OnMouseDown(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (e.Source == this)
                EditTool?.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Source != this)
                return;

            ReleaseMouseCapture();
            EditTool?.OnMouseUp(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            EditTool?.OnPreviewKeyDown(e);
        }
    }
}
