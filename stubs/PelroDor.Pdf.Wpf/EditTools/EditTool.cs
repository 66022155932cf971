// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using PelroDor.Pdf.Wpf.Events;
using PelroDor.Pdf.Wpf.PdfEdit;
using System.Windows.Input;

namespace PelroDor.Pdf.Wpf.EditTools
{
    /// <summary>
    /// Base of the tools: each override takes only the input it uses.
    /// </summary>
    public abstract class EditTool : IEditTool
    {
        public virtual void Initialize(EditToolInitializeContext initializeContext)
        {
        }

        public virtual void Reset()
        {
        }

        public virtual void OnPagesRendered(PagesRenderedContext context)
        {
        }

        public virtual void OnPageContentChanged(PageContentChangedEventArgs args)
        {
        }

        public virtual void OnMouseDown(MouseButtonEventArgs args)
        {
        }

        public virtual void OnMouseMove(MouseEventArgs args)
        {
        }

        public virtual void OnMouseUp(MouseButtonEventArgs args)
        {
        }

        public virtual void OnPreviewKeyDown(KeyEventArgs args)
        {
        }
    }
}
