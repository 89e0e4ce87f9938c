// Stand-in for UnityEngine.UIElements: the game only names the namespace in usings, so it holds just its base element type.
namespace UnityEngine.UIElements
{
    public class VisualElement
    {
    }
}
