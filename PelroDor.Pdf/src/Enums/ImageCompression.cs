namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Image compression when a bitmap is set into an image object.
    /// </summary>
    public enum ImageCompression
    {
        Default = 0,
        Jpeg = 1
    }
}
