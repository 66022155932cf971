// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf.PdfEdit
{
    /// <summary>
    /// Handed to the edit tool after the viewer drew its pages.
    /// </summary>
    public class PagesRenderedContext
    {
    }
}
