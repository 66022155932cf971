// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Net;
using System.Collections.Generic;
using System.Linq;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Deletes the pages; each is first copied into a document of its own, from which undo puts it
    /// back at its index.
    /// </summary>
    public class DeletePagesTransaction : ITransaction
    {
        private readonly Dictionary<int, PdfDocument> _deletedPages = new Dictionary<int, PdfDocument>();

        public DeletePagesTransaction(int[] pageIndexList)
        {
            PageIndexList = pageIndexList;
        }

        public int[] PageIndexList { get; }

        // From the last index down, so that the indexes still to delete don't move.
        public void Do(PdfDocument document)
        {
            foreach (var index in PageIndexList.OrderByDescending(p => p))
            {
                var copy = PdfDocument.CreateNew(null);
                copy.Pages.ImportPages(document, (index + 1).ToString(), 0);
                _deletedPages[index] = copy;
                document.Pages.DeleteAt(index);
            }
        }

        public void Undo(PdfDocument document)
        {
            foreach (var index in PageIndexList.OrderBy(p => p))
            {
                document.Pages.ImportPages(_deletedPages[index], "1", index);
                _deletedPages[index].Dispose();
                _deletedPages.Remove(index);
            }
        }
    }
}
