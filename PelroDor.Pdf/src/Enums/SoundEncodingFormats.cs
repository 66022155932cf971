namespace PelroDor.Pdf.Enums
{
    /// <summary>
    /// Sound sample encodings.
    /// </summary>
    public enum SoundEncodingFormats
    {
        Raw = 0,
        Signed = 1,
        muLaw = 2,
        ALaw = 3
    }
}
