// Stand-in for Unity's Instantiate copy: clones objects, hierarchies and their serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly object Skip = new object();
        static readonly Assembly StandIns = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            switch (original)
            {
                case GameObject go:
                    return CloneHierarchy(go, parent, worldPositionStays, position, rotation, map);
                case Component c:
                    CloneHierarchy(c.gameObject, parent, worldPositionStays, position, rotation, map);
                    return (Object)map[c];
                default:
                    var copy = (Object)New(original.GetType());
                    map[original] = copy;
                    CopyFields(original, copy, map, 0);
                    copy.name = original.name + "(Clone)";
                    if (copy is ScriptableObject so) ScriptableObject.Register(so);
                    return copy;
            }
        }

        static GameObject CloneHierarchy(GameObject source, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation, Dictionary<object, object> map)
        {
            GameObject clone = Shell(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src && !(src is Transform)) CopyFields(src, pair.Value, map, 0);
                else if (pair.Key is Transform t) CopyFields(t, pair.Value, map, 0);

            Transform ct = clone.transform, st = source.transform;
            if (parent != null)
            {
                ct.m_Parent = parent;
                parent.m_Children.Add(ct);
            }
            if (position.HasValue) { ct.position = position.Value; ct.rotation = rotation.Value; }
            else if (parent == null || worldPositionStays) { ct.position = st.position; ct.rotation = st.rotation; }
            if (parent != null && worldPositionStays && !position.HasValue)
            {
                Vector3 s = st.lossyScale, ps = parent.lossyScale;
                ct.localScale = new Vector3(ps.x == 0 ? 0 : s.x / ps.x, ps.y == 0 ? 0 : s.y / ps.y, ps.z == 0 ? 0 : s.z / ps.z);
            }

            if (clone.activeInHierarchy)
                foreach (GameObject g in clone.Descendants(false).ToList())
                    foreach (MonoBehaviour mb in g.m_Components.OfType<MonoBehaviour>().ToArray())
                        if (g.activeInHierarchy) Lifecycle.Wake(mb);
            return clone;
        }

        /// <summary>Creates the objects and components of the copy (no messages yet) and records them in the map.</summary>
        static GameObject Shell(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, source.transform.GetType()) { tag = source.tag, layer = source.layer };
            clone.m_ActiveSelf = source.m_ActiveSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component c in source.m_Components.Skip(1).Where(c => !c.m_Destroyed))
                map[c] = Lifecycle.CreateComponent(clone, c.GetType());
            foreach (Transform child in source.transform.m_Children)
            {
                Transform ct = Shell(child.gameObject, map).transform;
                ct.m_Parent = clone.transform;
                clone.transform.m_Children.Add(ct);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            return clone;
        }

        static object New(Type type)
        {
            ConstructorInfo ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            return ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>The engine's own bookkeeping fields, which a copy never takes over.</summary>
        static bool IsEngineBookkeeping(Type declaringType) =>
            declaringType == typeof(Object) || declaringType == typeof(Component) || declaringType == typeof(MonoBehaviour) || declaringType == typeof(Transform) || declaringType == typeof(GameObject);

        static void CopyFields(object source, object target, Dictionary<object, object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(object); t = t.BaseType)
            {
                if (IsEngineBookkeeping(t)) continue;
                bool standIn = t.Assembly == StandIns;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!standIn && (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
                    object value = CopyValue(f.GetValue(source), map, depth, standIn);
                    if (value != Skip) f.SetValue(target, value);
                }
            }
        }

        /// <summary>Copies one field value: engine objects are remapped, lists and serializable classes are copied, values pass as they are.</summary>
        static object CopyValue(object value, Dictionary<object, object> map, int depth, bool standIn)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
            Type type = value.GetType();
            if (type.IsValueType || value is string) return value;
            // An object that was already copied comes back from the map, so two fields that share
            // one instance stay shared in the copy. Unity's serializer, without
            // SerializeReference, gives each such field its own instance.
            if (map.TryGetValue(value, out object done)) return done;
            if (depth > 10) return Skip;
            // An event's listener on a copied object calls the copy, as a saved listener does; any other stays as it is.
            if (value is Delegate call)
                return Delegate.Combine(call.GetInvocationList().Select(c => c.Target is Object target && map.TryGetValue(target, out object copied)
                    ? Delegate.CreateDelegate(c.GetType(), copied, c.Method) : c).ToArray());
            // Lists and arrays are copied whatever their element type, nested ones included.
            // Unity's serializer leaves out a field that holds nested lists or arrays of arrays.
            if (value is Array array)
            {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++) copy.SetValue(Unskip(CopyValue(array.GetValue(i), map, depth + 1, standIn)), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value) copy.Add(Unskip(CopyValue(item, map, depth + 1, standIn)));
                return copy;
            }
            bool library = type.Assembly == typeof(object).Assembly || (type.Namespace ?? "").StartsWith("System") || (type.Namespace ?? "").StartsWith("Microsoft");
            if (type.Assembly == StandIns || (!library && type.IsDefined(typeof(SerializableAttribute), false)))
            {
                // The copy takes the value's runtime type, and a null field stays null. Unity
                // serializes such a class by the field's declared type and fills a null field with
                // a new instance.
                object copy = New(type);
                map[value] = copy;
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return standIn ? value : Skip;
        }

        static object Unskip(object value) => value == Skip ? null : value;
    }
}
