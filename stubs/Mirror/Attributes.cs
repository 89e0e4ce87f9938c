// Stand-in for Mirror's attributes: markers only, since [Command], [ClientRpc] and [TargetRpc] methods run as direct calls on a host and SyncVar hooks are called by NetworkBehaviour and SyncVarHooks.
using System;

namespace Mirror
{
    /// <summary>hook names the method called with (old, new) when the field changes on the server.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SyncVarAttribute : Attribute
    {
        public string hook;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandAttribute : Attribute
    {
        public bool requiresAuthority = true;
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class TargetRpcAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ServerCallbackAttribute : Attribute { }

    [AttributeUsage(AttributeTargets.Method)]
    public class ClientCallbackAttribute : Attribute { }

    /// <summary>Marks a string field that holds a scene name or path.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SceneAttribute : UnityEngine.PropertyAttribute { }
}
