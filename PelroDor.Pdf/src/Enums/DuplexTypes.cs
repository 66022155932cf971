namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Viewer preference duplex modes.
    /// </summary>
    public enum DuplexTypes
    {
        DuplexUndefined = 0,
        Simplex = 1,
        DuplexFlipShortEdge = 2,
        DuplexFlipLongEdge = 3
    }
}
