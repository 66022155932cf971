// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Net;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// One undoable change of the document: Do makes it (again), Undo reverses it.
    /// </summary>
    public interface ITransaction
    {
        void Do(PdfDocument document);

        void Undo(PdfDocument document);
    }
}
