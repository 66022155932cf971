/*
 * Matches the PDF Tr operand; modes 4 to 7 also add the glyph outlines to the clipping path.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Text render modes (FPDF_TEXTRENDERMODE_*).
    /// </summary>
    public enum TextRenderingModes
    {
        Fill = 0,
        Stroke = 1,
        FillStroke = 2,
        Invisible = 3,
        FillClip = 4,
        StrokeClip = 5,
        FillStrokeClip = 6,
        Clip = 7
    }
}
