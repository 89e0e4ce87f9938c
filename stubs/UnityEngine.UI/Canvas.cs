// Stand-in for UnityEngine.Canvas: a state holder, nothing is drawn.
namespace UnityEngine
{
    public class Canvas : Behaviour
    {
        public int sortingOrder;
        public Camera worldCamera;

        /// <summary>Layout is not computed here, so there is nothing to bring up to date.</summary>
        public static void ForceUpdateCanvases() { }
    }
}
