// Namespaces that Pdfium.PatternsAndShadings.cs names only in using lines; each holds one marker
// type so that those lines compile.
namespace PelroDor.Pdf.EmbedLoader
{
    /// <summary>
    /// Static and empty, so it holds no state and cannot be instantiated; being internal, it adds
    /// nothing to the assembly's public types.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Annot
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Bookmark
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.CoreTypes
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.EmbedLoader
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Links
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Structure.Page.Annotation
{
    /// <summary>
    /// Each namespace declares its own NamespaceMarker, so the same name never clashes; a file
    /// importing two of these namespaces sees an ambiguous name only if it writes NamespaceMarker.
    /// </summary>
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Structure.Page.FormField
{
    internal static class NamespaceMarker
    {
    }
}

namespace PelroDor.Pdf.Net.Structure.Page.PathData
{
    internal static class NamespaceMarker
    {
    }
}
