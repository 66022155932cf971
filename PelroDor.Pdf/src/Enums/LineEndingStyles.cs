namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Line ending styles of line annotations (the PDF's LE names).
    /// </summary>
    public enum LineEndingStyles
    {
        None = 0,
        Square = 1,
        Circle = 2,
        Diamond = 3,
        OpenArrow = 4,
        ClosedArrow = 5,
        Butt = 6,
        ROpenArrow = 7,
        RClosedArrow = 8,
        Slash = 9,
    }
}
