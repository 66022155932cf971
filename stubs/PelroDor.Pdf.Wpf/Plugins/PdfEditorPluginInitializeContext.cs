// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Controls;

namespace PelroDor.Pdf.Wpf.Plugins
{
    public class PdfEditorPluginInitializeContext
    {
        public PdfEditorPluginInitializeContext(PdfEditor pdfEditor)
        {
            PdfEditor = pdfEditor;
        }

        public PdfEditor PdfEditor { get; }
    }
}
