namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Path fill modes (FPDF_FILLMODE_*).
    /// </summary>
    public enum FillModes
    {
        None = 0,
        Alternate = 1,
        Winding = 2
    }
}
