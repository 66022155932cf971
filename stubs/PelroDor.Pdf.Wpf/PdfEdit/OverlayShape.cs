// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
// Shapes, images and notes the stand-in's tools add are shown over the page and undone like any
// edit, but not written into the PDF.
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.PdfEdit
{
    public class OverlayShape
    {
        public int PageIndex { get; set; }

        /// <summary>
        /// Line, Arrow, Rect, Ellipse, Ink, Image or Note.
        /// </summary>
        public string Kind { get; set; }

        /// <summary>
        /// In page coordinates: the two corners or ends, or the ink's points.
        /// </summary>
        public FS_POINTF[] Points { get; set; }

        public Color Stroke { get; set; } = Colors.Red;

        public Color Fill { get; set; } = Colors.Transparent;

        public double Width { get; set; } = 1;

        public ImageSource Image { get; set; }
    }
}
