namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// One occurrence of searched text: where it starts in the page's text, its length, and the
    /// rectangles (page space) it covers.
    /// </summary>
    public class PdfFoundText
    {
        public PdfFoundText(int pageIndex, int charIndex, int charsCount, FS_RECTF[] rects)
        {
            PageIndex = pageIndex;
            CharIndex = charIndex;
            CharsCount = charsCount;
            Rects = rects;
        }

        public int PageIndex { get; }

        public int CharIndex { get; }

        public int CharsCount { get; }

        public FS_RECTF[] Rects { get; }
    }
}
