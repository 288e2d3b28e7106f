// Stand-in for the DevComponents DotNetBar library: namespaces that SocialMap only names in using directives.
namespace DevComponents.DotNetBar.Metro
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.SuperGrid
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.SuperGrid.Style
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.DotNetBar.TabStrip
{
    internal static class NamespaceMarker
    {
    }
}

namespace DevComponents.Editors.ComboTree
{
    internal static class NamespaceMarker
    {
    }
}
