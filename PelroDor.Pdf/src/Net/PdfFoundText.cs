namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// One occurrence of searched text on a page: where it starts in the page's text, its length,
    /// and the rectangles (page space) it covers.
    /// </summary>
    public class PdfFoundText
    {
        public PdfFoundText(int charIndex, int charsCount, FS_RECTF[] rects)
        {
            CharIndex = charIndex;
            CharsCount = charsCount;
            Rects = rects;
        }

        public int CharIndex { get; }

        public int CharsCount { get; }

        public FS_RECTF[] Rects { get; }
    }
}
