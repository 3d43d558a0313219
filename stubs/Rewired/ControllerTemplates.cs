// Stand-in for Rewired's controller template interfaces and imported namespaces: plain working code, not the vendor's.
namespace Rewired
{
    public interface IControllerTemplate
    {
    }

    public interface IControllerTemplateAxis
    {
    }
}

namespace Rewired.Data
{
    internal static class NamespaceMarker
    {
    }
}

namespace Rewired.Interfacing
{
    internal static class NamespaceMarker
    {
    }
}

namespace Rewired.Utils.Attributes
{
    internal static class NamespaceMarker
    {
    }
}

namespace Rewired.UI
{
    internal static class NamespaceMarker
    {
    }
}
