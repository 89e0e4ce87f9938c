// Stand-in for UnityEngine.Assertions (the namespace a game script imports; none of its members is called).
namespace UnityEngine.Assertions
{
    public static class Assert { }
}
