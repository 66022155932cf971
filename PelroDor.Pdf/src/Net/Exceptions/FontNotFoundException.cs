namespace PelroDor.Pdf.Net.Exceptions
{
    /// <summary>
    /// A text object has no font.
    /// </summary>
    public class FontNotFoundException : PdfiumException
    {
        public FontNotFoundException()
            : base("The font was not found.")
        {
        }
    }
}
