// Stand-in for the Unity Localization package's namespaces the game names in usings (its text goes through I2): one type each.
namespace UnityEngine.Localization.Components
{
    public class LocalizeStringEvent : MonoBehaviour
    {
    }
}

namespace UnityEngine.Localization.SmartFormat.PersistentVariables
{
    public interface IVariable
    {
    }
}
