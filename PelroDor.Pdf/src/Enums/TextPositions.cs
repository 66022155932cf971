namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Caption positions of form buttons.
    /// </summary>
    public enum TextPositions
    {
        CaptionOnly = 0,
        IconOnly = 1,
        Below = 2,
        Above = 3,
        Right = 4,
        Left = 5,
        Overlaid = 6
    }
}
