namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Form control highlighting modes.
    /// </summary>
    public enum FormHighlightingMode
    {
        None = 0,
        Invert = 1,
        Outline = 2,
        Push = 3,
        Toggle = 4
    }
}
