namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Overprint modes.
    /// </summary>
    public enum OverprintModes
    {
        Zero = 0,
        NonZero = 1
    }
}
