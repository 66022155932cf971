namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Pattern types.
    /// </summary>
    public enum PatternTypes
    {
        Tiling = 1,
        Shading = 2
    }
}
