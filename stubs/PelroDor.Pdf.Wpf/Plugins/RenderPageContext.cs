// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System.Windows;

namespace PelroDor.Pdf.Wpf.Plugins
{
    /// <summary>
    /// A page the viewer has just drawn and where, in the viewer's coordinates.
    /// </summary>
    public class RenderPageContext
    {
        public RenderPageContext(int pageIndex, Rect clientRect)
        {
            PageIndex = pageIndex;
            ClientRect = clientRect;
        }

        public int PageIndex { get; }

        public Rect ClientRect { get; }
    }
}
