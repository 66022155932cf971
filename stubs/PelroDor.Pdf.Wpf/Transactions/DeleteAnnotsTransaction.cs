// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Enums;
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Net.Annotations;
using System.Collections.Generic;
using System.Linq;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Deletes annotations of a page by index. The highlights and underlines among them are kept as
    /// markups, which undo adds to the page again (at its end).
    /// </summary>
    public class DeleteAnnotsTransaction : ITransaction
    {
        private readonly List<TextMarkupTransaction> _deletedMarkups = new List<TextMarkupTransaction>();

        public DeleteAnnotsTransaction(int pageIndex, int[] annotIndexes)
        {
            PageIndex = pageIndex;
            AnnotIndexes = annotIndexes;
        }

        public int PageIndex { get; }

        public int[] AnnotIndexes { get; }

        // From the last index down, so that the indexes still to delete don't move.
        public void Do(PdfDocument document)
        {
            var annots = document.Pages[PageIndex].Annots;
            _deletedMarkups.Clear();
            foreach (var index in AnnotIndexes.Distinct().OrderByDescending(p => p))
            {
                if (index < 0 || index >= annots.Count)
                    continue;

                if (annots[index] is PdfTextMarkupAnnotation markup)
                {
                    var rects = PdfEx.GetQuadPointsRects(markup.QuadPoints).ToArray();
                    var color = new FS_COLOR(markup.Color.A, markup.Color.R, markup.Color.G, markup.Color.B);
                    _deletedMarkups.Insert(0, new TextMarkupTransaction(PageIndex, rects, color, markup.Subtype == AnnotationTypes.Underline));
                }
                annots.RemoveAt(index);
            }
        }

        public void Undo(PdfDocument document)
        {
            foreach (var markup in _deletedMarkups)
                markup.Do(document);
        }
    }
}
