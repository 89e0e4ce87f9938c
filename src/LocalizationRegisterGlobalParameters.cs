/*
 * Global parameter source for I2 Localization that returns null for every parameter name.
 */
using UnityEngine;

using I2.Loc;

public class LocalizationRegisterGlobalParameters : RegisterGlobalParameters
{
    public override string GetParameterValue(string ParamName)
    {
        return null;
    }
}
