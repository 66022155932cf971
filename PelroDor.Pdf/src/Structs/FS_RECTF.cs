using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// A rectangle in page space (public pdfium's FS_RECTF layout; top is above bottom).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FS_RECTF
    {
        public float left;
        public float top;
        public float right;
        public float bottom;

        public FS_RECTF(float left, float top, float right, float bottom)
        {
            this.left = left;
            this.top = top;
            this.right = right;
            this.bottom = bottom;
        }

        public float Width => right - left;

        /// <summary>
        /// Positive only when top is above bottom. Example: top 10 and bottom 2 give 8.
        /// </summary>
        public float Height => top - bottom;

        public bool Contains(FS_POINTF point)
        {
            // Points on an edge count as inside; a rect with top below bottom contains no point.
            return point.x >= left && point.x <= right && point.y >= bottom && point.y <= top;
        }
    }
}
