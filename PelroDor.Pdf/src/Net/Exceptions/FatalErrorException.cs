using System;

namespace PelroDor.Pdf.Net.Exceptions
{
    /// <summary>
    /// pdfium faulted inside a native call (an access violation).
    /// </summary>
    public class FatalErrorException : PdfiumException
    {
        public FatalErrorException(Exception innerException)
            : base("pdfium faulted: " + innerException.Message, innerException)
        {
        }
    }
}
