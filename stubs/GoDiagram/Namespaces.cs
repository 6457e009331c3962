// Stand-in for Northwoods GoDiagram (not the real library): namespaces that the editor names only
// in using directives; each holds an internal marker type so that the namespace exists.
namespace Northwoods
{
    internal static class NamespaceMarker { }
}

namespace Northwoods.Go.Tools
{
    internal static class NamespaceMarker { }
}

namespace Northwoods.Go.Serialization
{
    internal static class NamespaceMarker { }
}
