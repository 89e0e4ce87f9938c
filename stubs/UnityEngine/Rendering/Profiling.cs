// Stand-in for the profiler namespaces (UnityEngine.Profiling, Unity.Profiling) that src imports without calling: nothing is measured.
namespace UnityEngine.Profiling
{
    public static class Profiler
    {
    }
}

namespace Unity.Profiling
{
    public struct ProfilerMarker
    {
    }
}
