namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Bitmap stretch interpolation flags.
    /// </summary>
    [System.Flags]
    public enum ImageInterpolation
    {
        Default = 0,
        Downsample = 0x04,
        Interpol = 0x20,
        BicubicInterpol = 0x80,
        NoSmooth = 0x100
    }
}
