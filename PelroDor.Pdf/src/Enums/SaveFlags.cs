namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// How a document is saved (FPDF_INCREMENTAL, FPDF_NO_INCREMENTAL, FPDF_REMOVE_SECURITY).
    /// </summary>
    [System.Flags]
    public enum SaveFlags
    {
        None = 0,
        Incremental = 1,
        NoIncremental = 2,
        RemoveSecurity = 3,
        // The whole file is written anew, not appended to the original.
        NoOriginal = NoIncremental,
        // Every object of the document is written; public pdfium does so with NoIncremental.
        All_Options = NoIncremental,
    }
}
