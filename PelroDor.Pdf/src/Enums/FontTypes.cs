/*
 * Numbers font kinds from 1; no member is 0, so a default value names none.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Font types.
    /// </summary>
    public enum FontTypes
    {
        PDFFONT_TYPE1 = 1,
        PDFFONT_TRUETYPE = 2,
        PDFFONT_TYPE3 = 3,
        PDFFONT_CIDFONT = 4
    }
}
