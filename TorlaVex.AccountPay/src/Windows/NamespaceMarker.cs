namespace TorlaVex.AccountPay.Windows
{
    /// <summary>
    /// The namespace is named in using lines of the views; it holds no code yet.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}
