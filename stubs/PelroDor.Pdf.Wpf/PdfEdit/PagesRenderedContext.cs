// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System.Collections.Generic;

namespace PelroDor.Pdf.Wpf.PdfEdit
{
    /// <summary>
    /// Handed to the edit tool after the viewer drew its pages: the indexes of the pages on show.
    /// </summary>
    public class PagesRenderedContext
    {
        public PagesRenderedContext(IReadOnlyList<int> pageIndexes)
        {
            PageIndexes = pageIndexes;
        }

        public IReadOnlyList<int> PageIndexes { get; }
    }
}
