// Stand-in for the Input System's InputActionMap, InputActionAsset, InputActionReference and the setup calls that build them.
using System.Collections.Generic;

namespace UnityEngine.InputSystem
{
    /// <summary>
    /// Builds maps of actions in code; FindAction and FindActionMap here match names only, ignoring
    /// case, and not the ids that the Input System also accepts.
    /// </summary>
    public sealed class InputActionMap
    {
        internal readonly List<InputAction> actionList = new List<InputAction>();

        public InputActionMap(string name = null)
        {
            this.name = name;
        }

        public string name { get; }
        public InputActionAsset asset { get; internal set; }
        public IReadOnlyList<InputAction> actions => actionList;
        public bool enabled { get; private set; }

        public InputAction FindAction(string actionName) => actionList.Find(a => string.Equals(a.name, actionName, System.StringComparison.OrdinalIgnoreCase));

        public void Enable()
        {
            enabled = true;
            foreach (InputAction action in actionList) action.Enable();
        }

        public void Disable()
        {
            enabled = false;
            foreach (InputAction action in actionList) action.Disable();
        }
    }

    public class InputActionAsset : ScriptableObject
    {
        internal readonly List<InputActionMap> mapList = new List<InputActionMap>();

        public IReadOnlyList<InputActionMap> actionMaps => mapList;

        /// <summary>Null when there is no map of that name (case ignored), as the Input System answers.</summary>
        public InputActionMap FindActionMap(string nameOrId) => mapList.Find(m => string.Equals(m.name, nameOrId, System.StringComparison.OrdinalIgnoreCase));
    }

    public class InputActionReference : ScriptableObject
    {
        public InputAction action { get; private set; }

        public static InputActionReference Create(InputAction action)
        {
            var reference = CreateInstance<InputActionReference>();
            reference.action = action;
            return reference;
        }
    }

    /// <summary>How code (the host, the tests) builds actions in place of an asset file.</summary>
    public static class InputActionSetupExtensions
    {
        public static InputActionMap AddActionMap(this InputActionAsset asset, string name)
        {
            var map = new InputActionMap(name) { asset = asset };
            asset.mapList.Add(map);
            return map;
        }

        public static InputAction AddAction(this InputActionMap map, string name, InputActionType type = InputActionType.Button, string binding = null, string interactions = null)
        {
            // Unlike the Input System, which throws on a duplicate name or an enabled map, this
            // stub adds the action anyway.
            var action = new InputAction(name, type, binding, interactions) { actionMap = map };
            map.actionList.Add(action);
            return action;
        }
    }
}
