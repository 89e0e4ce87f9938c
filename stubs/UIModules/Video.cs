// Stand-in for UnityEngine.Video: a video player keeps its clip; nothing is played or shown.
namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
    }

    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
    }
}
