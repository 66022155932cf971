namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Line joins (FPDF_LINEJOIN_*).
    /// </summary>
    public enum LineJoin
    {
        Miter = 0,
        Round = 1,
        Bevel = 2
    }
}
