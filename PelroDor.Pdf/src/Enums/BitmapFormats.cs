namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Bitmap pixel layouts; each value is public pdfium's FPDFBitmap_* code of that layout.
    /// </summary>
    public enum BitmapFormats
    {
        FXDIB_Invalid = 0,
        FXDIB_8bppMask = 1,
        FXDIB_Rgb = 2,
        FXDIB_Rgb32 = 3,
        FXDIB_Argb = 4
    }
}
