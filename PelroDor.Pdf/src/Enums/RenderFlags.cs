/*
 * Each member is one bit, so flags combine with |; e.g. FPDF_ANNOT | FPDF_LCD_TEXT is 0x03,
 * drawing annotations with LCD-optimised text.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Rendering flags of FPDF_RenderPageBitmap.
    /// </summary>
    [System.Flags]
    public enum RenderFlags
    {
        FPDF_NONE = 0,
        FPDF_ANNOT = 0x01,
        FPDF_LCD_TEXT = 0x02,
        FPDF_NO_NATIVETEXT = 0x04,
        FPDF_GRAYSCALE = 0x08,
        FPDF_REVERSE_BYTE_ORDER = 0x10,
        FPDF_CONVERT_FILL_TO_STROKE = 0x20,
        /// <summary>
        /// No member uses bit 0x40; the values jump from 0x20 to 0x80.
        /// </summary>
        FPDF_DEBUG_INFO = 0x80,
        FPDF_NO_CATCH = 0x100,
        FPDF_RENDER_LIMITEDIMAGECACHE = 0x200,
        FPDF_RENDER_FORCEHALFTONE = 0x400,
        FPDF_PRINTING = 0x800,
        FPDF_RENDER_NO_SMOOTHTEXT = 0x1000,
        FPDF_RENDER_NO_SMOOTHIMAGE = 0x2000,
        FPDF_RENDER_NO_SMOOTHPATH = 0x4000
    }
}
