namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Page additional actions (FPDFPAGE_AACTION_*).
    /// </summary>
    public enum PageActionTypes
    {
        Open = 0,
        Close = 1
    }
}
