namespace ScreenshotTranslation.Enums
{
    /// <summary>
    /// What the OCR window does with its image: extract the text, or translate it. The PDF tab
    /// names the same two under its own names.
    /// </summary>
    public enum IdentifyType
    {
        OCR_Normal,
        OCR_Translate,
        ScreenshotOCR = OCR_Normal,
        ScreenshotTranslation = OCR_Translate
    }
}
