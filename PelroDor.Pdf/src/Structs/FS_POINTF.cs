using System.Runtime.InteropServices;

namespace PelroDor.Pdf
{
    /// <summary>
    /// A point in page space (public pdfium's FS_POINTF layout).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FS_POINTF
    {
        public float x;
        public float y;

        public FS_POINTF(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public float X
        {
            get { return x; }
            set { x = value; }
        }

        public float Y
        {
            get { return y; }
            set { y = value; }
        }
    }
}
