/*
 * Numbers annotation subtypes; PdfAnnotation.Create reads one to pick a wrapper class, and
 * AddTextMarkup passes one to pdfium to create an annotation.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Annotation subtypes (FPDF_ANNOT_*).
    /// </summary>
    public enum AnnotationTypes
    {
        Unknown = 0,
        Text = 1,
        Link = 2,
        FreeText = 3,
        Line = 4,
        Square = 5,
        Circle = 6,
        Polygon = 7,
        Polyline = 8,
        Highlight = 9,
        Underline = 10,
        Squiggly = 11,
        StrikeOut = 12,
        Stamp = 13,
        Caret = 14,
        Ink = 15,
        Popup = 16,
    }
}
