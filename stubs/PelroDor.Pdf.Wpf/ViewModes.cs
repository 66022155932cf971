// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf
{
    /// <summary>
    /// One page per row, or two side by side.
    /// </summary>
    public enum ViewModes
    {
        SinglePage,
        MultiPage,
    }
}
