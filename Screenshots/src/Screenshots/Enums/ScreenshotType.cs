namespace Screenshots.Enums
{
    /// <summary>
    /// What a screenshot takes in: All lets the user pick any area of the whole screen.
    /// </summary>
    public enum ScreenshotType
    {
        All
    }
}
