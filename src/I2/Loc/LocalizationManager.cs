/*
 * Declares interfaces for looking up a parameter value by name, exposing a LanguageSourceData, and
 * loading a typed object from a bundle path.
 */
using System;
using UnityEngine;

namespace I2.Loc
{
    public interface ILocalizationParamsManager
    {
        string GetParameterValue(string Param);
    }

    public interface ILanguageSource
    {
        LanguageSourceData SourceData { get; set; }
    }

    public interface IResourceManager_Bundles
    {
        UnityEngine.Object LoadFromBundle(string path, System.Type assetType);
    }
}
