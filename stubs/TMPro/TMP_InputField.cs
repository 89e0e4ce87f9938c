// Stand-in for TextMeshPro's TMP_InputField: text with its change, select, deselect and end-edit events as TMP raises them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class SelectionEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();
        public SelectionEvent onSelect = new SelectionEvent();
        public SelectionEvent onDeselect = new SelectionEvent();

        public TMP_Text textComponent;
        public Graphic placeholder;
        public bool readOnly;

        [SerializeField] private string m_Text = string.Empty;

        public bool isFocused { get; private set; }

        /// <summary>Shows the text in the text component; onValueChanged fires only on a real change.</summary>
        public string text
        {
            get => m_Text;
            set
            {
                string newText = value ?? string.Empty;
                if (m_Text == newText) return;
                m_Text = newText;
                if (textComponent != null) textComponent.text = m_Text;
                onValueChanged.Invoke(m_Text);
            }
        }

        public override void OnSelect(BaseEventData eventData)
        {
            isFocused = true;
            onSelect.Invoke(m_Text);
        }

        /// <summary>Leaving the field ends the edit, as in TMP: onEndEdit, then onDeselect.</summary>
        public override void OnDeselect(BaseEventData eventData)
        {
            DeactivateInputField();
            onDeselect.Invoke(m_Text);
        }

        /// <summary>Focuses the field for typing.</summary>
        public void ActivateInputField() => isFocused = true;

        /// <summary>Ends the edit: a focused field loses focus and sends onEndEdit.</summary>
        public void DeactivateInputField()
        {
            if (!isFocused) return;
            isFocused = false;
            onEndEdit.Invoke(m_Text);
        }
    }
}
