// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Net;
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Collections.Generic;

namespace PelroDor.Pdf.Wpf.Transactions
{
    /// <summary>
    /// Adds a shape over a page of the editor; undo takes it away.
    /// </summary>
    public class AddOverlayTransaction : ITransaction
    {
        private readonly IList<OverlayShape> _overlays;

        public AddOverlayTransaction(IList<OverlayShape> overlays, OverlayShape shape)
        {
            _overlays = overlays;
            Shape = shape;
        }

        public OverlayShape Shape { get; }

        public void Do(PdfDocument document)
        {
            _overlays.Add(Shape);
        }

        public void Undo(PdfDocument document)
        {
            _overlays.Remove(Shape);
        }
    }
}
