using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// An integer rectangle in device space, passed by pointer (null for none).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public class FX_RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
