// Stand-in for TextMeshPro's TMP_Dropdown: options and the chosen value, with onValueChanged as TMP raises it; no list opens.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TMP_Dropdown : Selectable
    {
        [Serializable]
        public class OptionData
        {
            public string text;

            public OptionData() { }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [Serializable]
        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged = new DropdownEvent();
        public TMP_Text captionText;

        [SerializeField] private List<OptionData> m_Options = new List<OptionData>();
        [SerializeField] private int m_Value;

        public List<OptionData> options
        {
            get => m_Options;
            set { m_Options = value; RefreshShownValue(); }
        }

        public int value
        {
            get => m_Value;
            set => Set(value, true);
        }

        public void SetValueWithoutNotify(int input) => Set(input, false);

        /// <summary>Clamped to the options; the caption follows; the event fires only on a real change.</summary>
        private void Set(int input, bool sendCallback)
        {
            int newValue = Mathf.Clamp(input, 0, Math.Max(0, m_Options.Count - 1));
            if (m_Value == newValue) return;
            m_Value = newValue;
            RefreshShownValue();
            if (sendCallback) onValueChanged.Invoke(m_Value);
        }

        public void RefreshShownValue()
        {
            // Only the caption text follows the value; TMP also sets the caption image from the
            // chosen option's image, which these options do not have.
            if (captionText != null) captionText.text = m_Value < m_Options.Count ? m_Options[m_Value].text : string.Empty;
        }

        public void AddOptions(List<string> optionTexts)
        {
            foreach (string optionText in optionTexts) m_Options.Add(new OptionData(optionText));
            RefreshShownValue();
        }

        public void ClearOptions()
        {
            m_Options.Clear();
            m_Value = 0;
            RefreshShownValue();
        }

        /// <summary>The option list is not drawn here.</summary>
        public void Show() { }
    }
}
