namespace ScreenshotTranslation.Enums
{
    /// <summary>
    /// The state of a document translation task; Ex marks a failed call rather than a state the
    /// service reported.
    /// </summary>
    public enum DocTranslationStateEnum
    {
        NotStarted,
        Running,
        Succeeded,
        Failed,
        Ex
    }
}
