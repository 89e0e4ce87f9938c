// Stand-in for the change detection Mirror's weaver builds into SyncVar setters: once a frame every spawned behaviour's [SyncVar] fields are compared with the last seen values, and a change calls the field's hook with (old, new) on a host.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Mirror
{
    static class SyncVarHooks
    {
        sealed class SyncVarField
        {
            public FieldInfo field;
            public MethodInfo hook;
        }

        static readonly Dictionary<Type, SyncVarField[]> fieldsByType = new Dictionary<Type, SyncVarField[]>();
        static readonly Dictionary<NetworkBehaviour, object[]> lastValues = new Dictionary<NetworkBehaviour, object[]>(ReferenceEqualityComparer.Instance);
        static readonly HashSet<(NetworkBehaviour, string)> runningHooks = new HashSet<(NetworkBehaviour, string)>();

        static SyncVarField[] FieldsOf(Type type)
        {
            if (fieldsByType.TryGetValue(type, out SyncVarField[] fields)) return fields;
            List<SyncVarField> found = new List<SyncVarField>();
            for (Type current = type; current != null && current != typeof(NetworkBehaviour); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    SyncVarAttribute attribute = field.GetCustomAttribute<SyncVarAttribute>();
                    if (attribute == null) continue;
                    found.Add(new SyncVarField { field = field, hook = string.IsNullOrEmpty(attribute.hook) ? null : FindHook(type, attribute.hook) });
                }
            }
            fields = found.ToArray();
            fieldsByType[type] = fields;
            return fields;
        }

        static MethodInfo FindHook(Type type, string name)
        {
            for (Type current = type; current != null; current = current.BaseType)
            {
                // Any method with this name and two parameters is taken, whatever their types. A
                // missing one only logs an error and leaves the field without a hook, whereas
                // Mirror's weaver fails the build unless the hook takes (old, new) of the field's
                // type.
                MethodInfo method = current.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 2);
                if (method != null) return method;
            }
            Debug.LogError("SyncVar hook " + name + " not found on " + type.Name);
            return null;
        }

        /// <summary>Takes the values at spawn as the starting point; they call no hook.</summary>
        internal static void Snapshot(NetworkBehaviour behaviour)
        {
            lastValues[behaviour] = FieldsOf(behaviour.GetType()).Select(f => f.field.GetValue(behaviour)).ToArray();
        }

        internal static void Forget(NetworkBehaviour behaviour) { lastValues.Remove(behaviour); }

        internal static void Record(NetworkBehaviour behaviour, string fieldName, object value)
        {
            if (!lastValues.TryGetValue(behaviour, out object[] values)) return;
            SyncVarField[] fields = FieldsOf(behaviour.GetType());
            for (int i = 0; i < fields.Length; i++)
            {
                if (fields[i].field.Name == fieldName) values[i] = value;
            }
        }

        /// <summary>Runs a hook unless the same field's hook is already running on this behaviour.</summary>
        internal static void CallHook(NetworkBehaviour behaviour, string fieldName, Action hook)
        {
            if (!runningHooks.Add((behaviour, fieldName))) return;
            try
            {
                hook();
            }
            finally
            {
                runningHooks.Remove((behaviour, fieldName));
            }
        }

        /// <summary>Compares every spawned behaviour's SyncVars with what was last seen.</summary>
        internal static void CompareAll()
        {
            foreach (NetworkIdentity identity in NetworkServer.spawned.Values.ToArray())
            {
                if (identity == null) continue;
                foreach (NetworkBehaviour behaviour in identity.NetworkBehaviours)
                {
                    if (behaviour == null || !lastValues.TryGetValue(behaviour, out object[] values)) continue;
                    SyncVarField[] fields = FieldsOf(behaviour.GetType());
                    for (int i = 0; i < fields.Length; i++)
                    {
                        object oldValue = values[i];
                        object newValue = fields[i].field.GetValue(behaviour);
                        // If a value is set and then set back between two checks, no hook runs.
                        // Several sets between checks call the hook once, with the first old value
                        // and the last new one, whereas Mirror's generated setter calls the hook
                        // at each set that changes the value.
                        if (Equals(oldValue, newValue)) continue;
                        values[i] = newValue;
                        MethodInfo hook = fields[i].hook;
                        if (hook == null || !NetworkClient.active) continue;
                        try
                        {
                            CallHook(behaviour, fields[i].field.Name, () => hook.Invoke(behaviour, new[] { oldValue, newValue }));
                        }
                        catch (TargetInvocationException exception)
                        {
                            Debug.LogException(exception.InnerException);
                        }
                    }
                }
            }
        }
    }
}
