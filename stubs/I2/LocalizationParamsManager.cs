// Stand-in for I2 Localization's parameter components: named values put into {[NAME]} places of a translation (src declares I2's ILocalizationParamsManager, which the stand-ins cannot see, so they do not name it).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace I2.Loc
{
    public class LocalizationParamsManager : MonoBehaviour
    {
        [Serializable]
        public struct ParamValue
        {
            public string Name, Value;
        }

        [SerializeField] public List<ParamValue> _Params = new List<ParamValue>();

        public string GetParameterValue(string ParamName)
        {
            foreach (ParamValue param in _Params)
                if (param.Name == ParamName) return param.Value;
            return null;
        }

        /// <summary>Sets (or adds) the value; with localize the Localize on this object shows it at once.</summary>
        public void SetParameterValue(string ParamName, string ParamValue, bool localize = true)
        {
            int index = _Params.FindIndex(p => p.Name == ParamName);
            var param = new ParamValue { Name = ParamName, Value = ParamValue };
            if (index >= 0) _Params[index] = param;
            else _Params.Add(param);
            if (!localize) return;
            var localizeComponent = GetComponent<Localize>();
            if (localizeComponent != null) localizeComponent.OnLocalize(true);
        }
    }

    /// <summary>Global parameters: while enabled, every translation may take its values from GetParameterValue.</summary>
    public class RegisterGlobalParameters : MonoBehaviour
    {
        public virtual void OnEnable()
        {
            if (!LocalizationManager.ParamManagers.Contains(this)) LocalizationManager.ParamManagers.Add(this);
        }

        public virtual void OnDisable() => LocalizationManager.ParamManagers.Remove(this);

        public virtual string GetParameterValue(string ParamName) => null;
    }
}
