// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf
{
    /// <summary>
    /// How the viewer sizes the pages: by its Zoom, to fit the whole page, or to fit the width.
    /// </summary>
    public enum SizeModes
    {
        FitZoomSize,
        FitPageSize,
        FitWidthSize,
    }
}
