// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
namespace PelroDor.Pdf.Wpf.Models
{
    /// <summary>
    /// Text formatting; a null member is left as it is.
    /// </summary>
    public class TextSettings
    {
        public string FontName { get; set; }

        public float? FontSize { get; set; }

        public FS_COLOR? FillColor { get; set; }

        public bool? IsBold { get; set; }

        public bool? IsItalic { get; set; }

        public float? CharSpacing { get; set; }
    }
}
