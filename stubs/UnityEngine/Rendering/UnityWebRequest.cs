// Stand-in for UnityEngine.Networking.UnityWebRequest: src only imports it; there is no internet here.
namespace UnityEngine.Networking
{
    public sealed class UnityWebRequest
    {
    }
}
