namespace ScreenshotTranslation.Enums
{
    /// <summary>
    /// The progress of one recognition; None is zero and holds before any run.
    /// </summary>
    public enum IdentifyProcess
    {
        None,
        Identifying,
        IdentifySucceed,
        IdentifyFail
    }
}
