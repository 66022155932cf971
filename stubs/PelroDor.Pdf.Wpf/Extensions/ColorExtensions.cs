// Stand-in for the PelroDor WPF PDF viewer/editor control (not served): only the members 007 calls.
using System.Windows.Media;

namespace PelroDor.Pdf.Wpf.Extensions
{
    public static class ColorExtensions
    {
        public static FS_COLOR ConvertToFSCOLOR(this Color color)
        {
            return new FS_COLOR(color.A, color.R, color.G, color.B);
        }

        public static Color ConvertToColor(this FS_COLOR color)
        {
            return Color.FromArgb((byte)color.A, (byte)color.R, (byte)color.G, (byte)color.B);
        }
    }
}
