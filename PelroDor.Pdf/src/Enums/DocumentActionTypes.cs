namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Document additional actions (FPDFDOC_AACTION_*).
    /// </summary>
    public enum DocumentActionTypes
    {
        WC = 0x10,
        WS = 0x11,
        DS = 0x12,
        WP = 0x13,
        DP = 0x14
    }
}
