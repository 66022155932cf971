namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// PDF unkown page object type
    /// </summary>
    public class PdfUnknownObject : PdfPageObject
    {
        /// <summary>
        /// Wraps a page object handle whose type has no dedicated class; it adds nothing to
        /// PdfPageObject.
        /// </summary>
        internal PdfUnknownObject(System.IntPtr handle)
            : base(handle)
        { }
    }
}
