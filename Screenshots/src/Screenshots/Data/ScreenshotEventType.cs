namespace Screenshots.Data
{
    /// <summary>
    /// The toolbar actions on a capture.
    /// </summary>
    public enum ScreenshotEventType
    {
        Confirm,
        CopyToClipboard,
        SaveToFolder,
        PinToScreen,
        Closed
    }
}
