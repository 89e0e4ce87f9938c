// Stand-in for the Input System's InputAction, InputBinding and CallbackContext: actions fire when code or a test triggers them (no devices here).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine.InputSystem
{
    public enum InputActionType { Value, Button, PassThrough }

    public enum InputActionPhase { Disabled, Waiting, Started, Performed, Canceled }

    public struct InputBinding
    {
        public string path;
        public string overridePath;
        public string interactions;
        public string action;
        public Guid id;

        public string effectivePath => string.IsNullOrEmpty(overridePath) ? path : overridePath;

        /// <summary>As the Input System shows it: the interaction first ("Press Space"), then the control's name.</summary>
        public string ToDisplayString()
        {
            string control = ControlDisplayName(effectivePath);
            if (string.IsNullOrEmpty(interactions)) return control;
            string interaction = interactions.Split(',')[0].Split('(')[0].Trim();
            return SplitWords(interaction) + " " + control;
        }

        public override string ToString() => action + ":" + effectivePath;

        /// <summary>"&lt;Keyboard&gt;/leftShift" shows as "Left Shift".</summary>
        internal static string ControlDisplayName(string controlPath)
        {
            if (string.IsNullOrEmpty(controlPath)) return string.Empty;
            int slash = controlPath.LastIndexOf('/');
            return SplitWords(slash >= 0 ? controlPath.Substring(slash + 1) : controlPath);
        }

        private static string SplitWords(string camelCase)
        {
            var words = new StringBuilder();
            for (int i = 0; i < camelCase.Length; i++)
            {
                char c = camelCase[i];
                if (i == 0) words.Append(char.ToUpperInvariant(c));
                else if (char.IsUpper(c) || (char.IsDigit(c) && !char.IsDigit(camelCase[i - 1]))) words.Append(' ').Append(c);
                else words.Append(c);
            }
            return words.ToString();
        }
    }

    public class InputAction
    {
        /// <summary>The state of one binding; the id is derived from map, action and index, so a saved override finds its binding again after a restart.</summary>
        internal sealed class BindingState
        {
            public string path, interactions, overridePath;
        }

        internal readonly List<BindingState> bindingStates = new List<BindingState>();
        private object currentValue;

        public InputAction(string name = null, InputActionType type = InputActionType.Button, string binding = null, string interactions = null)
        {
            this.name = name;
            this.type = type;
            if (binding != null) AddBinding(binding, interactions);
        }

        public string name { get; }
        public InputActionType type { get; }
        public InputActionMap actionMap { get; internal set; }
        public bool enabled { get; private set; }
        public InputActionPhase phase { get; private set; } = InputActionPhase.Disabled;

        public event Action<CallbackContext> started;
        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public IReadOnlyList<InputBinding> bindings
        {
            get
            {
                var list = new List<InputBinding>();
                for (int i = 0; i < bindingStates.Count; i++)
                {
                    BindingState state = bindingStates[i];
                    list.Add(new InputBinding { path = state.path, interactions = state.interactions, overridePath = state.overridePath, action = name, id = BindingId(i) });
                }
                return list;
            }
        }

        internal Guid BindingId(int index)
        {
            using (var md5 = MD5.Create())
                return new Guid(md5.ComputeHash(Encoding.UTF8.GetBytes((actionMap?.name ?? string.Empty) + "/" + name + "/" + index)));
        }

        public void AddBinding(string path, string interactions = null) => bindingStates.Add(new BindingState { path = path, interactions = interactions });

        public void Enable()
        {
            if (enabled) return;
            enabled = true;
            phase = InputActionPhase.Waiting;
        }

        public void Disable()
        {
            if (!enabled) return;
            if (phase == InputActionPhase.Started || phase == InputActionPhase.Performed) Release();
            enabled = false;
            phase = InputActionPhase.Disabled;
        }

        internal static TValue ConvertValue<TValue>(object value)
        {
            if (value is TValue typed) return typed;
            if (value == null) return default;
            return (TValue)Convert.ChangeType(value, typeof(TValue));
        }

        /// <summary>Stand-in only (no devices here): the control moved to value, so the enabled action starts and performs.</summary>
        public void Trigger(object value)
        {
            if (!enabled) return;
            currentValue = value;
            // Interactions are ignored here, so started and performed always fire together, where
            // in Unity a hold interaction, for example, performs only after its duration.
            Raise(InputActionPhase.Started, started);
            Raise(InputActionPhase.Performed, performed);
        }

        /// <summary>Stand-in only: the control went back to rest, so the action is canceled.</summary>
        public void Release()
        {
            if (!enabled) return;
            currentValue = null;
            Raise(InputActionPhase.Canceled, canceled);
            phase = InputActionPhase.Waiting;
        }

        private void Raise(InputActionPhase newPhase, Action<CallbackContext> handlers)
        {
            phase = newPhase;
            handlers?.Invoke(new CallbackContext(this, newPhase, currentValue));
        }

        public struct CallbackContext
        {
            private readonly object value;

            internal CallbackContext(InputAction action, InputActionPhase phase, object value)
            {
                this.action = action;
                this.phase = phase;
                this.value = value;
            }

            public InputAction action { get; }
            public InputActionPhase phase { get; }

            /// <summary>
            /// Converts with Convert.ChangeType in this stub, so a double 2.5 read as int gives 2,
            /// where Unity throws InvalidOperationException when the type does not match the
            /// control's value type.
            /// </summary>
            public TValue ReadValue<TValue>() where TValue : struct => ConvertValue<TValue>(value);

            public object ReadValueAsObject() => value;
        }
    }
}
