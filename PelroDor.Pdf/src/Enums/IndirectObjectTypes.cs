/*
 * The same numbers back PropertyListTypes, so a value casts between the two types unchanged, e.g.
 * 6 is a dictionary in both.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// PDF object types (FPDF_OBJECT_*).
    /// </summary>
    public enum IndirectObjectTypes
    {
        PDFOBJ_INVALID = 0,
        PDFOBJ_BOOLEAN = 1,
        PDFOBJ_NUMBER = 2,
        PDFOBJ_STRING = 3,
        PDFOBJ_NAME = 4,
        PDFOBJ_ARRAY = 5,
        PDFOBJ_DICTIONARY = 6,
        PDFOBJ_STREAM = 7,
        PDFOBJ_NULL = 8,
        PDFOBJ_REFERENCE = 9
    }
}
