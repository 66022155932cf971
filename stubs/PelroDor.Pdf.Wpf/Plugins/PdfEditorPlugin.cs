// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf.Plugins
{
    /// <summary>
    /// An add-on of the editor: set up when added, told of every page drawn, reset when removed.
    /// </summary>
    public abstract class PdfEditorPlugin
    {
        public virtual void Initialize(PdfEditorPluginInitializeContext initializeContext)
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void RenderPage(RenderPageContext renderContext)
        {
        }
    }
}
