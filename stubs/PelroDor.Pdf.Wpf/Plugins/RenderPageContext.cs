// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf.Plugins
{
    /// <summary>
    /// Handed to each plug-in for every page the viewer has just drawn.
    /// </summary>
    public class RenderPageContext
    {
    }
}
