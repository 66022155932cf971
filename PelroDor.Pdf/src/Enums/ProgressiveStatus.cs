namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Progressive status (FPDF_RENDER_*).
    /// </summary>
    public enum ProgressiveStatus
    {
        Ready = 0,
        ToBeContinued = 1,
        Done = 2,
        Failed = 3
    }
}
