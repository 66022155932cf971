// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.PdfEdit;
using PelroDor.Pdf.Wpf.Transactions;
using System.Collections.Generic;
using System.Windows.Input;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Base of the draw tools: a drag on a page draws the shape, shown while dragging, and adds it
    /// to the page (as an editor transaction) when the button is released.
    /// </summary>
    public abstract class ShapeDrawEditTool : EditTool
    {
        private PdfEditor _pdfEditor;
        private OverlayShape _drawing;

        public double Width { get; set; } = 1;

        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            _pdfEditor = initializeContext.PdfEditor;
        }

        public override void Reset()
        {
            _pdfEditor = null;
            _drawing = null;
        }

        /// <summary>
        /// The shape a drag starting at the page point begins.
        /// </summary>
        protected abstract OverlayShape CreateShape(FS_POINTF start);

        public override void OnMouseDown(MouseButtonEventArgs args)
        {
            if (_pdfEditor?.Document == null || args.ChangedButton != MouseButton.Left)
                return;

            var point = args.GetPosition(_pdfEditor);
            var pageIndex = _pdfEditor.PointInPage(point);
            if (pageIndex < 0)
                return;

            _drawing = CreateShape(_pdfEditor.ClientToPage(pageIndex, point));
            _drawing.PageIndex = pageIndex;
            _drawing.Width = Width;
            _pdfEditor.PreviewOverlay = _drawing;
        }

        public override void OnMouseMove(MouseEventArgs args)
        {
            if (_drawing == null || args.LeftButton != MouseButtonState.Pressed)
                return;

            var point = _pdfEditor.ClientToPage(_drawing.PageIndex, args.GetPosition(_pdfEditor));
            if (_drawing.Kind == "Ink")
                _drawing.Points = new List<FS_POINTF>(_drawing.Points) { point }.ToArray();
            else
                _drawing.Points = new[] { _drawing.Points[0], point };
            _pdfEditor.PreviewOverlay = _drawing;
        }

        public override void OnMouseUp(MouseButtonEventArgs args)
        {
            if (_drawing == null)
                return;

            _pdfEditor.PreviewOverlay = null;
            if (_drawing.Points.Length > 1)
                _pdfEditor.PushTransaction(new AddOverlayTransaction(_pdfEditor.Overlays, _drawing));
            _drawing = null;
        }
    }
}
