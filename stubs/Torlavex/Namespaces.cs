// Stand-in for the Torlavex SDK's namespaces that the parts name only in using lines; each holds one
// marker type so that those lines compile.
namespace Torlavex.UI.Widget
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.UI.Dialog
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.Models.Account
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.Models.Server
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.Models.Enterprise
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.AppBase.Enterprise
{
    internal static class NamespaceMarker
    {
    }
}

namespace Torlavex.Models.App.AppVersion
{
    internal static class NamespaceMarker
    {
    }
}
