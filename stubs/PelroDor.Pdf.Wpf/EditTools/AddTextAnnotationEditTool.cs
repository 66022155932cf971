// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.PdfEdit;
using PelroDor.Pdf.Wpf.Transactions;
using System.Windows.Input;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// A click on a page puts a note marker there.
    /// </summary>
    public class AddTextAnnotationEditTool : EditTool
    {
        private PdfEditor _pdfEditor;

        public override void Initialize(EditToolInitializeContext initializeContext)
        {
            _pdfEditor = initializeContext.PdfEditor;
        }

        public override void Reset()
        {
            _pdfEditor = null;
        }

        public override void OnMouseUp(MouseButtonEventArgs args)
        {
            if (_pdfEditor?.Document == null || args.ChangedButton != MouseButton.Left)
                return;

            var point = args.GetPosition(_pdfEditor);
            var pageIndex = _pdfEditor.PointInPage(point);
            if (pageIndex < 0)
                return;

            var pagePoint = _pdfEditor.ClientToPage(pageIndex, point);
            _pdfEditor.PushTransaction(new AddOverlayTransaction(_pdfEditor.Overlays, new OverlayShape
            {
                PageIndex = pageIndex,
                Kind = "Note",
                Points = new[] { pagePoint, new FS_POINTF(pagePoint.X + 16, pagePoint.Y - 16) },
                Stroke = Colors.DarkOrange,
                Fill = Colors.Gold,
            }));
        }
    }
}
