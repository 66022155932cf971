namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Results of FPDFAvail_IsLinearized.
    /// </summary>
    public enum IsLinearizedResults
    {
        PDF_LINEARIZATION_UNKNOWN = -1,
        PDF_NOT_LINEARIZED = 0,
        PDF_LINEARIZED = 1
    }
}
