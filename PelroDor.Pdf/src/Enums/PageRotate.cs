namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Page rotation in quarter turns clockwise (FPDF_RenderPageBitmap's rotate).
    /// </summary>
    public enum PageRotate
    {
        Normal = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3
    }
}
