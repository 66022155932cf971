using System;

namespace PelroDor.Pdf.Net.Exceptions
{
    /// <summary>
    /// An error reported by pdfium.
    /// </summary>
    public class PdfiumException : Exception
    {
        public PdfiumException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
