namespace PelroDor.Pdf
{
    /// <summary>
    /// A size in PDF points.
    /// </summary>
    public struct FS_SIZEF
    {
        public float Width;
        public float Height;

        public FS_SIZEF(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }
}
