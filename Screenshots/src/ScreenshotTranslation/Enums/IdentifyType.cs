namespace ScreenshotTranslation.Enums
{
    /// <summary>
    /// What the OCR window does with its image: extract the text, or translate it.
    /// </summary>
    public enum IdentifyType
    {
        OCR_Normal,
        OCR_Translate
    }
}
