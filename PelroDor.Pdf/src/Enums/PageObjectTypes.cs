namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Page object types (FPDF_PAGEOBJ_*).
    /// </summary>
    public enum PageObjectTypes
    {
        UNKNOWN = 0,
        PDFPAGE_TEXT = 1,
        PDFPAGE_PATH = 2,
        PDFPAGE_IMAGE = 3,
        PDFPAGE_SHADING = 4,
        PDFPAGE_FORM = 5
    }
}
