namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Path point flags.
    /// </summary>
    [System.Flags]
    public enum PathPointFlags
    {
        CloseFigure = 1,
        LineTo = 2,
        BezierTo = 4,
        MoveTo = 6
    }
}
