// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Net;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Inserts a blank page of the given size at InsertIndex; undo deletes it.
    /// </summary>
    public class InsertPageTransaction : ITransaction
    {
        public InsertPageTransaction(int insertIndex, FS_SIZEF pageSize)
        {
            InsertIndex = insertIndex;
            PageSize = pageSize;
        }

        public int InsertIndex { get; }

        public FS_SIZEF PageSize { get; }

        public void Do(PdfDocument document)
        {
            document.Pages.InsertPageAt(InsertIndex, PageSize.Width, PageSize.Height);
        }

        public void Undo(PdfDocument document)
        {
            document.Pages.DeleteAt(InsertIndex);
        }
    }
}
