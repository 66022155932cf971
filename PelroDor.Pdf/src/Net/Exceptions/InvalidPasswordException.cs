namespace PelroDor.Pdf.Net.Exceptions
{
    /// <summary>
    /// The document is encrypted and the password is missing or wrong (FPDF_ERR_PASSWORD).
    /// </summary>
    public class InvalidPasswordException : PdfiumException
    {
        public InvalidPasswordException()
            : base("The password is missing or wrong.")
        {
        }
    }
}
