// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf
{
    /// <summary>
    /// ScrollViewer: dragging with the middle button or the wheel scrolls; HandTool: the edit tool
    /// takes the drag and the cursor shows a cross.
    /// </summary>
    public enum MouseModes
    {
        ScrollViewer,
        HandTool,
    }
}
