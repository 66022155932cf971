namespace Screenshots.Data
{
    /// <summary>
    /// The context menu entries of a pinned capture.
    /// </summary>
    public enum PinWindowContextMenuType
    {
        None,
        CopyToClipboard,
        SaveToFolder,
        Closed
    }
}
