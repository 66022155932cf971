/*
 * Each member is a single bit, so flags combine with | and test with &; None is the empty set.
 */
namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Annotation flags (FPDF_ANNOT_FLAG_*).
    /// </summary>
    [System.Flags]
    public enum AnnotationFlags
    {
        None = 0,
        Invisible = 1,
        Hidden = 2,
        Print = 4,
        NoZoom = 8,
        NoRotate = 16,
        NoView = 32,
        ReadOnly = 64,
        Locked = 128,
        ToggleNoView = 256,
    }
}
