namespace PelroDor.Pdf.Net.Exceptions
{
    /// <summary>
    /// The file is not a PDF or is corrupted (FPDF_ERR_FORMAT).
    /// </summary>
    public class BadFormatException : PdfiumException
    {
        public BadFormatException()
            : base("The file is not a PDF or is corrupted.")
        {
        }
    }
}
