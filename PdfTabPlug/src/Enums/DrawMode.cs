/*
 * Kinds of drawing: freehand pen, line, arrow, rectangle and circle.
 */
namespace PdfTabPlug.Enums
{
    public enum DrawMode
    {
        Pen,
        Line,
        Arrow,
        Rect,
        Circle
    }
}
