// Stand-in for EasyFeedback's namespaces that the game only names in using directives.
namespace AeLa.EasyFeedback.APIs
{
    internal static class NamespaceAnchor
    {
    }
}

namespace AeLa.EasyFeedback.Components
{
    internal static class NamespaceAnchor
    {
    }
}
