// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Draws a line, with an open arrow at its end when EndEndingStyles says so.
    /// </summary>
    public class LineDrawEditTool : ShapeDrawEditTool
    {
        public Color Color { get; set; } = Colors.Red;

        public LineEndingStyles EndEndingStyles { get; set; } = LineEndingStyles.None;

        protected override OverlayShape CreateShape(FS_POINTF start)
        {
            return new OverlayShape
            {
                Kind = EndEndingStyles == LineEndingStyles.OpenArrow ? "Arrow" : "Line",
                Points = new[] { start },
                Stroke = Color,
            };
        }
    }
}
