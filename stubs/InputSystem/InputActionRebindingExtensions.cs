// Stand-in for the Input System's InputActionRebindingExtensions: display strings, binding overrides and their JSON, and interactive rebinding.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.InputSystem
{
    public static class InputActionRebindingExtensions
    {
        /// <summary>Every binding's display string, joined by " | ".</summary>
        public static string GetBindingDisplayString(this InputAction action) =>
            string.Join(" | ", action.bindings.Select(b => b.ToDisplayString()));

        /// <summary>Puts newPath over every binding of the action.</summary>
        public static void ApplyBindingOverride(this InputAction action, string newPath)
        {
            foreach (InputAction.BindingState state in action.bindingStates) state.overridePath = newPath;
        }

        public static void RemoveAllBindingOverrides(this InputActionMap actionMap)
        {
            foreach (InputAction action in actionMap.actions)
                foreach (InputAction.BindingState state in action.bindingStates) state.overridePath = null;
        }

        private sealed class BindingOverrideJson
        {
            public string action = string.Empty;
            public string id = string.Empty;
            public string path = string.Empty;
            public string interactions = string.Empty;
            public string processors = string.Empty;
        }

        private sealed class BindingOverrideListJson
        {
            public List<BindingOverrideJson> bindings = new List<BindingOverrideJson>();
        }

        /// <summary>Only the overridden bindings: {"bindings":[{"action":"Map/Action","id":...,"path":...}]}.</summary>
        public static string SaveBindingOverridesAsJson(this InputAction action)
        {
            var list = new BindingOverrideListJson();
            foreach (InputBinding binding in action.bindings)
            {
                if (binding.overridePath == null) continue;
                list.bindings.Add(new BindingOverrideJson
                {
                    action = (action.actionMap != null ? action.actionMap.name + "/" : string.Empty) + action.name,
                    id = binding.id.ToString(),
                    path = binding.overridePath,
                });
            }
            return JsonConvert.SerializeObject(list);
        }

        /// <summary>Puts each saved override back on the binding with the same id.</summary>
        public static void LoadBindingOverridesFromJson(this InputAction action, string json)
        {
            var list = JsonConvert.DeserializeObject<BindingOverrideListJson>(json);
            if (list?.bindings == null) return;
            foreach (BindingOverrideJson saved in list.bindings)
                for (int i = 0; i < action.bindingStates.Count; i++)
                    if (action.BindingId(i).ToString() == saved.id) action.bindingStates[i].overridePath = saved.path;
        }

        public static RebindingOperation PerformInteractiveRebinding(this InputAction action) => new RebindingOperation(action);

        /// <summary>
        /// Waits, once started, for a control to be pressed; the first one it accepts becomes the override of the
        /// action's first binding. No device exists here: the host or a test presses one with PressControl.
        /// </summary>
        public sealed class RebindingOperation : IDisposable
        {
            private static readonly List<RebindingOperation> waiting = new List<RebindingOperation>();

            private readonly InputAction action;
            private readonly List<string> excludedPaths = new List<string>();
            private string expectedControlType;
            private Action<RebindingOperation> onComplete;

            internal RebindingOperation(InputAction action)
            {
                this.action = action;
            }

            public bool completed { get; private set; }

            public RebindingOperation WithExpectedControlType(string layoutName) { expectedControlType = layoutName; return this; }

            public RebindingOperation WithControlsExcluding(string path) { excludedPaths.Add(path); return this; }

            /// <summary>The press is taken at once here, so there is no other match to wait for.</summary>
            public RebindingOperation OnMatchWaitForAnother(float seconds) => this;

            public RebindingOperation OnComplete(Action<RebindingOperation> callback) { onComplete = callback; return this; }

            public RebindingOperation Start()
            {
                if (!waiting.Contains(this)) waiting.Add(this);
                return this;
            }

            public void Dispose() => waiting.Remove(this);

            /// <summary>Keys and buttons are buttons; other mouse controls are axes.</summary>
            private static string ControlType(string controlPath) =>
                controlPath.StartsWith("<Keyboard>", StringComparison.OrdinalIgnoreCase) || controlPath.EndsWith("Button", StringComparison.OrdinalIgnoreCase) ? "Button" : "Axis";

            private bool Accepts(string controlPath)
            {
                if (excludedPaths.Any(p => controlPath.IndexOf(p, StringComparison.OrdinalIgnoreCase) >= 0)) return false;
                return expectedControlType == null || string.Equals(ControlType(controlPath), expectedControlType, StringComparison.OrdinalIgnoreCase);
            }

            /// <summary>Stand-in only: a control such as "&lt;Keyboard&gt;/k" is pressed; each waiting operation that accepts it completes.</summary>
            public static void PressControl(string controlPath)
            {
                foreach (RebindingOperation operation in waiting.ToArray())
                {
                    if (operation.completed || !operation.Accepts(controlPath)) continue;
                    operation.completed = true;
                    waiting.Remove(operation);
                    if (operation.action.bindingStates.Count > 0) operation.action.bindingStates[0].overridePath = controlPath;
                    operation.onComplete?.Invoke(operation);
                }
            }
        }
    }
}
