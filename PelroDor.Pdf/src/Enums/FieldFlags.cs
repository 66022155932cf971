namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Form field flags (PDF Ff bits).
    /// </summary>
    [System.Flags]
    public enum FieldFlags
    {
        None = 0,
        ReadOnly = 1,
        Required = 2,
        NoExport = 4
    }
}
