namespace TorlaVex.Tool.Net
{
    /// <summary>
    /// The namespace is named in using lines of the parts; it holds no code yet.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
