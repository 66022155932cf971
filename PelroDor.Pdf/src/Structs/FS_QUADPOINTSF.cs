using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// The four corners of a markup quadrilateral (public pdfium's FS_QUADPOINTSF layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FS_QUADPOINTSF
    {
        public float x1;
        public float y1;
        public float x2;
        public float y2;
        public float x3;
        public float y3;
        public float x4;
        public float y4;

        /// <summary>
        /// The quadrilateral of a rectangle, in the order markup annotations use.
        /// </summary>
        public FS_QUADPOINTSF(FS_RECTF rect)
        {
            x1 = rect.left;
            y1 = rect.top;
            x2 = rect.right;
            y2 = rect.top;
            x3 = rect.left;
            y3 = rect.bottom;
            x4 = rect.right;
            y4 = rect.bottom;
        }
    }
}
