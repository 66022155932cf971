namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// The interactive form of a document, given when it is loaded. Form fields are drawn with
    /// the page (their appearance streams); field editing is not provided.
    /// </summary>
    public class PdfForms
    {
    }
}
