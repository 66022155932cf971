namespace TorlaVex.Tool.Enums
{
    /// <summary>
    /// The main window's top-level tool a ribbon item or page belongs to.
    /// </summary>
    public enum MainToolType
    {
        Reader,
        Tool
    }
}
