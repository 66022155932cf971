namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Public pdfium bitmap formats (FPDFBitmap_*).
    /// </summary>
    public enum FXDIBFormats
    {
        Unknown = 0,
        Gray = 1,
        BGR = 2,
        BGRx = 3,
        BGRA = 4
    }
}
