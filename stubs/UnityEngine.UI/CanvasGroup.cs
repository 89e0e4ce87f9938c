// Stand-in for UnityEngine.CanvasGroup: alpha and the interaction flags are kept, nothing is drawn.
namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }
}
