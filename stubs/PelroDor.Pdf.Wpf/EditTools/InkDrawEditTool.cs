// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Draws a free-hand stroke along the drag.
    /// </summary>
    public class InkDrawEditTool : ShapeDrawEditTool
    {
        public Color Color { get; set; } = Colors.Red;

        protected override OverlayShape CreateShape(FS_POINTF start)
        {
            return new OverlayShape
            {
                Kind = "Ink",
                Points = new[] { start },
                Stroke = Color,
            };
        }
    }
}
