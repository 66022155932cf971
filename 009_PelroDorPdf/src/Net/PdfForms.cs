namespace PelroDor.Pdf.Net
{
    /// <summary>
    /// The interactive form of a document, given when it is loaded. Form fields are drawn with
    /// the page (their appearance streams); field editing is not provided.
    /// </summary>
    public class PdfForms
    {
        #region 属性

        /// <summary>
        /// The document that was loaded with this form.
        /// </summary>
        public PdfDocument Document { get; internal set; }

        #endregion
    }
}
