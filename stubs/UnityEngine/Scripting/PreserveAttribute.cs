// Stand-in for UnityEngine.Scripting (the namespace a game script imports): PreserveAttribute keeps code from being stripped.
using System;

namespace UnityEngine.Scripting
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public class PreserveAttribute : Attribute { }
}
