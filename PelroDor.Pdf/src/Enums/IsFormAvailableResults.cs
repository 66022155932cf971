/*
 * Error is -1, so any negative result marks failure; the outcomes are 0 to 2.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Results of FPDFAvail_IsFormAvail.
    /// </summary>
    public enum IsFormAvailableResults
    {
        PDF_FORM_ERROR = -1,
        PDF_FORM_NOTAVAIL = 0,
        PDF_FORM_AVAIL = 1,
        PDF_FORM_NOTEXIST = 2
    }
}
