// Stand-in for the Input System's PlayerInput, InputValue and Keyboard: a performed action is sent as On<Action>(InputValue) to the GameObject's scripts, as "Send Messages" does.
using System;
using System.Reflection;

namespace UnityEngine.InputSystem
{
    public class InputValue
    {
        private readonly object value;

        internal InputValue(object value)
        {
            this.value = value;
        }

        public object Get() => value;

        /// <summary>A button counts as pressed from half way down.</summary>
        public bool isPressed => value is bool b ? b : value != null && Convert.ToSingle(value) >= 0.5f;
    }

    public class PlayerInput : MonoBehaviour
    {
        [SerializeField] private InputActionAsset m_Actions;

        public InputActionAsset actions
        {
            get => m_Actions;
            set
            {
                Listen(false);
                m_Actions = value;
                if (isActiveAndEnabled) Listen(true);
            }
        }

        private void OnEnable() => Listen(true);

        private void OnDisable() => Listen(false);

        private void Listen(bool on)
        {
            if (m_Actions == null) return;
            foreach (InputActionMap map in m_Actions.actionMaps)
                foreach (InputAction action in map.actions)
                {
                    action.performed -= SendActionMessage;
                    if (on) action.performed += SendActionMessage;
                }
        }

        /// <summary>Calls On + the action's name (spaces removed) on every script of this GameObject that has it.</summary>
        private void SendActionMessage(InputAction.CallbackContext context)
        {
            string methodName = "On" + context.action.name.Replace(" ", string.Empty);
            var inputValue = new InputValue(context.ReadValueAsObject());
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
            {
                MethodInfo method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method == null) continue;
                var parameters = method.GetParameters();
                try { method.Invoke(script, parameters.Length == 1 ? new object[] { inputValue } : Array.Empty<object>()); }
                catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            }
        }
    }

    public class KeyControl
    {
        internal KeyControl(string name)
        {
            this.name = name;
        }

        public string name { get; }
    }

    /// <summary>A keyboard is there, but nothing on it is ever pressed.</summary>
    public class Keyboard
    {
        public static Keyboard current { get; } = new Keyboard();

        public KeyControl commaKey { get; } = new KeyControl("comma");
    }
}
