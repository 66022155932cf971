// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;
using PelroDor.Pdf.Wpf.Transactions;
using System.Collections.Generic;
using System.Linq;

namespace PelroDor.Pdf.Wpf
{
    /// <summary>
    /// Markup edits done as editor transactions (so Undo reverses them), and the rectangles of a
    /// markup's quad points.
    /// </summary>
    public static class PdfEx
    {
        /// <summary>
        /// The bounding rectangle of each quadrilateral.
        /// </summary>
        public static IEnumerable<FS_RECTF> GetQuadPointsRects(IEnumerable<FS_QUADPOINTSF> quadPoints)
        {
            if (quadPoints == null)
                yield break;

            foreach (var q in quadPoints)
            {
                var xs = new[] { q.x1, q.x2, q.x3, q.x4 };
                var ys = new[] { q.y1, q.y2, q.y3, q.y4 };
                yield return new FS_RECTF(xs.Min(), ys.Max(), xs.Max(), ys.Min());
            }
        }

        public static void Ex_Highlight(PdfEditor pdfEditor, int pageIndex, FS_RECTF[] rects, FS_COLOR color)
        {
            pdfEditor.PushTransaction(new TextMarkupTransaction(pageIndex, rects, color, false));
        }

        public static void Ex_Underline(PdfEditor pdfEditor, int pageIndex, FS_RECTF[] rects, FS_COLOR color)
        {
            pdfEditor.PushTransaction(new TextMarkupTransaction(pageIndex, rects, color, true));
        }

        public static void Ex_DeleteAnnots(PdfEditor pdfEditor, int pageIndex, int[] annotIndexes)
        {
            pdfEditor.PushTransaction(new DeleteAnnotsTransaction(pageIndex, annotIndexes));
        }
    }
}
