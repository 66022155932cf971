namespace Screenshots.Enums
{
    /// <summary>
    /// What the confirmed capture is for; handed back with it to ScreenshotControl.ConfirmScreenshot.
    /// </summary>
    public enum ScreenshotUsage
    {
        Contrast,
        OCRExtraction,
        TextTranslation
    }
}
