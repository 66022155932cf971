namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Text alignment of form controls.
    /// </summary>
    public enum JustifyTypes
    {
        Left = 0,
        Centered = 1,
        Right = 2
    }
}
