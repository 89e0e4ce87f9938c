// Stand-in for UnityEngine.Assertions, which src imports without calling.
namespace UnityEngine.Assertions
{
    public static class Assert
    {
    }
}
