// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;
using System.Windows;
using System.Windows.Input;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Dragging moves the pages.
    /// </summary>
    public class HandEditTool : EditTool
    {
        private PdfEditor _pdfEditor;
        private Point? _lastPoint;

        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            _pdfEditor = initializeContext.PdfEditor;
            if (_pdfEditor != null)
                _pdfEditor.Cursor = Cursors.Hand;
        }

        public override void Reset()
        {
            if (_pdfEditor != null)
                _pdfEditor.Cursor = null;
            _pdfEditor = null;
            _lastPoint = null;
        }

        public override void OnMouseDown(MouseButtonEventArgs args)
        {
            _lastPoint = args.GetPosition(_pdfEditor);
        }

        public override void OnMouseMove(MouseEventArgs args)
        {
            if (_lastPoint == null || args.LeftButton != MouseButtonState.Pressed)
                return;

            var point = args.GetPosition(_pdfEditor);
            _pdfEditor.ScrollBy(_lastPoint.Value.X - point.X, _lastPoint.Value.Y - point.Y);
            _lastPoint = point;
        }

        public override void OnMouseUp(MouseButtonEventArgs args)
        {
            _lastPoint = null;
        }
    }
}
