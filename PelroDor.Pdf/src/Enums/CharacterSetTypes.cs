/*
 * Uses the Windows GDI charset codes, which is why the values skip from 2 straight to 128.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Font character sets (FXFONT_*_CHARSET).
    /// </summary>
    public enum CharacterSetTypes
    {
        FXFONT_ANSI_CHARSET = 0,
        FXFONT_DEFAULT_CHARSET = 1,
        FXFONT_SYMBOL_CHARSET = 2,
        FXFONT_SHIFTJIS_CHARSET = 128,
        FXFONT_HANGEUL_CHARSET = 129,
        FXFONT_GB2312_CHARSET = 134,
        FXFONT_CHINESEBIG5_CHARSET = 136
    }
}
