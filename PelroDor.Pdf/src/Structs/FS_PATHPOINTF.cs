using System.Runtime.InteropServices;
using PelroDor.Pdf.Enums;

namespace PelroDor.Pdf
{
    /// <summary>
    /// A point of a path with its segment flags.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FS_PATHPOINTF
    {
        public float X;
        public float Y;
        public PathPointFlags Flags;
    }
}
