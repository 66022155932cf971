namespace CamoryPDF.Extensions.Plugs
{
    /// <summary>
    /// A shortcut key a plug registers with the host; neither plug declares any yet.
    /// </summary>
    public class ShortcutsKeyInfo
    {
    }
}
