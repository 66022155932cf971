// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Draws a rectangle from corner to corner, stroked and filled.
    /// </summary>
    public class SquareDrawEditTool : ShapeDrawEditTool
    {
        public Color StrokeColor { get; set; } = Colors.Red;

        public Color FillColor { get; set; } = Colors.Transparent;

        protected override OverlayShape CreateShape(FS_POINTF start)
        {
            return new OverlayShape
            {
                Kind = "Rect",
                Points = new[] { start },
                Stroke = StrokeColor,
                Fill = FillColor,
            };
        }
    }
}
