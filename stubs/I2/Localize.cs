// Stand-in for I2 Localization's Localize component: shows its term, in the current language, in the TMP text on its GameObject.
using UnityEngine;
using UnityEngine.Events;

namespace I2.Loc
{
    public class Localize : MonoBehaviour
    {
        /// <summary>The text being applied; a LocalizeEvent listener may change it before it is shown.</summary>
        public static string MainTranslation;

        [SerializeField] private string mTerm = string.Empty;

        public UnityEvent LocalizeEvent = new UnityEvent();

        public string Term
        {
            get => mTerm;
            set => SetTerm(value);
        }

        public void SetTerm(string primary)
        {
            if (!string.IsNullOrEmpty(primary)) mTerm = primary;
            OnLocalize(true);
        }

        private void OnEnable()
        {
            if (!LocalizationManager.enabledLocalizeComponents.Contains(this)) LocalizationManager.enabledLocalizeComponents.Add(this);
            OnLocalize();
        }

        private void OnDisable() => LocalizationManager.enabledLocalizeComponents.Remove(this);

        /// <summary>Looks the term up (parameters applied from this object), runs LocalizeEvent, then sets the text. A missing term leaves the text as it was.</summary>
        public void OnLocalize(bool Force = false)
        {
            if (!Force && (!enabled || !gameObject.activeInHierarchy)) return;
            if (string.IsNullOrEmpty(mTerm)) return;
            string translation = LocalizationManager.GetTranslation(mTerm, applyParameters: true, localParametersRoot: gameObject);
            if (translation == null) return;
            MainTranslation = translation;
            LocalizeEvent.Invoke();
            var text = GetComponent<TMPro.TMP_Text>();
            if (text != null) text.text = MainTranslation;
        }
    }
}
