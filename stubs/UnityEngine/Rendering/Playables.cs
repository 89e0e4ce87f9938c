// Stand-in for UnityEngine.Playables, which src imports without calling: no timeline plays here.
namespace UnityEngine.Playables
{
    public sealed class PlayableDirector : Behaviour
    {
    }
}
