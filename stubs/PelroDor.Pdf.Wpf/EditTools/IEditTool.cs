// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Windows.Input;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// What the editor hands to its current tool: set-up and reset, the mouse and keys on the
    /// editor, and word of redrawn pages and changed page content.
    /// </summary>
    public interface IEditTool
    {
        void Initialize(EditToolInitializeContext initializeContext);

        void Reset();

        void OnPagesRendered(PagesRenderedContext context);

        void OnPageContentChanged(PageContentChangedEventArgs args);

        void OnMouseDown(MouseButtonEventArgs args);

        void OnMouseMove(MouseEventArgs args);

        void OnMouseUp(MouseButtonEventArgs args);

        void OnPreviewKeyDown(KeyEventArgs args);
    }
}
