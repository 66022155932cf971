namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Form field flags as the form engine keeps them.
    /// </summary>
    [System.Flags]
    public enum FieldFlagsEx
    {
        None = 0,
        ReadOnly = 1,
        Required = 2,
        NoExport = 4
    }
}
