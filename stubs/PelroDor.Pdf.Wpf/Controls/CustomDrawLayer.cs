// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System;
using System.Windows;
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.Controls
{
    /// <summary>
    /// A transparent layer over the whole editor whose drawing its owner does in Rendering; it lets
    /// the mouse through to the editor.
    /// </summary>
    public class CustomDrawLayer : FrameworkElement
    {
        public CustomDrawLayer()
        {
            IsHitTestVisible = false;
        }

        public event EventHandler<DrawingContext> Rendering;

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            Rendering?.Invoke(this, drawingContext);
        }
    }
}
