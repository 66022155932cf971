namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Line caps (FPDF_LINECAP_*).
    /// </summary>
    public enum LineCap
    {
        Butt = 0,
        Round = 1,
        ProjectingSquare = 2
    }
}
