// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;

namespace PelroDor.Pdf.Wpf.EditTools
{
    public class EditToolInitializeContext
    {
        public EditToolInitializeContext(PdfEditor pdfEditor)
        {
            PdfEditor = pdfEditor;
        }

        public PdfEditor PdfEditor { get; }
    }
}
