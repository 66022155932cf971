// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Adds a highlight or underline over the text rectangles of a page; undo deletes it again.
    /// </summary>
    public class TextMarkupTransaction : ITransaction
    {
        public TextMarkupTransaction(int pageIndex, FS_RECTF[] rects, FS_COLOR color, bool underline)
        {
            PageIndex = pageIndex;
            Rects = rects;
            Color = color;
            Underline = underline;
        }

        public int PageIndex { get; }

        public FS_RECTF[] Rects { get; }

        public FS_COLOR Color { get; }

        public bool Underline { get; }

        public void Do(PdfDocument document)
        {
            document.Pages[PageIndex].Annots.AddTextMarkup(Underline ? AnnotationTypes.Underline : AnnotationTypes.Highlight, Rects,
                System.Drawing.Color.FromArgb(Color.A, Color.R, Color.G, Color.B));
        }

        // The markup Do added is the page's last annotation.
        public void Undo(PdfDocument document)
        {
            var annots = document.Pages[PageIndex].Annots;
            annots.RemoveAt(annots.Count - 1);
        }
    }
}
