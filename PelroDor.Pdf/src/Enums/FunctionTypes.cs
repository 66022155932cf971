namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// PDF function types.
    /// </summary>
    public enum FunctionTypes
    {
        Sampled = 0,
        Exponential = 2,
        Stitching = 3,
        PostScript = 4
    }
}
