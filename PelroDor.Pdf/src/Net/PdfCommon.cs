using System.Text;

namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// Settings shared by the document model.
    /// </summary>
    public static class PdfCommon
    {
        /// <summary>
        /// The encoding of single-byte PDF strings.
        /// </summary>
        public static Encoding DefaultAnsiEncoding { get; set; } = Encoding.Default;
    }
}
