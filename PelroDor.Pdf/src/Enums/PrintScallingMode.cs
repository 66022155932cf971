namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Print scaling of the viewer preferences.
    /// </summary>
    public enum PrintScallingMode
    {
        None = 0,
        AppDefault = 1
    }
}
