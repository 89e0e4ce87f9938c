// Builds scene objects as Unity's scene loading does: components are made on inactive objects, their inspector
// references are filled (missing art and widgets become blank placeholders), then the objects are activated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>One scene load: Add the scene's objects, wire what a placeholder can't guess, then Activate.</summary>
public sealed class SceneLoader
{
    /// <summary>How deep placeholders get placeholders of their own (a scene's object is depth 0).</summary>
    const int MaxDepth = 4;
    const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    /// <summary>Assets every scene shares (the input actions), used for a field of their type.</summary>
    public static readonly List<Object> SharedAssets = new List<Object>();

    /// <summary>The concrete class a placeholder of an abstract engine type gets.</summary>
    static readonly Dictionary<Type, Type> Concrete = new Dictionary<Type, Type>
    {
        { typeof(TMPro.TMP_Text), typeof(TMPro.TextMeshProUGUI) },
        { typeof(UnityEngine.UI.Graphic), typeof(UnityEngine.UI.Image) },
        { typeof(UnityEngine.UI.MaskableGraphic), typeof(UnityEngine.UI.Image) },
    };

    readonly List<GameObject> roots = new List<GameObject>();
    readonly List<Component> sceneObjects = new List<Component>();

    /// <summary>A root object holding the given components (and those their code reads from their own object), inactive until Activate.</summary>
    public GameObject Add(string name, params Type[] components)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        AddComponents(go, components, sceneObjects);
        roots.Add(go);
        return go;
    }

    public T Add<T>(params Type[] more) where T : Component => Add(typeof(T).Name, new[] { typeof(T) }.Concat(more).ToArray()).GetComponent<T>();

    /// <summary>A child of a scene object holding the given components (a scene object other objects may reference).</summary>
    public GameObject AddChild(Component parent, string name, params Type[] components)
    {
        bool ui = parent.transform is RectTransform || components.Contains(typeof(RectTransform));
        var go = new GameObject(name, ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        go.transform.SetParent(parent.transform, false);
        AddComponents(go, components, sceneObjects);
        return go;
    }

    /// <summary>A prefab asset holding the given components, its references filled as the editor would have them.</summary>
    public static GameObject Prefab(string name, params Type[] components) => Prefab(name, 1, components);

    static GameObject Prefab(string name, int depth, Type[] components)
    {
        GameObject prefab = EngineLoop.CreatePrefab(name, components.Where(typeof(Transform).IsAssignableFrom).DefaultIfEmpty(typeof(Transform)).ToArray());
        AddComponents(prefab, components, null);
        foreach (Component c in prefab.GetComponents<Component>()) Fill(c, prefab, depth, null);
        return prefab;
    }

    /// <summary>Fills the null references of every scene object, then activates the roots in the order they were added.</summary>
    public void Activate()
    {
        foreach (Component c in sceneObjects.ToList()) Fill(c, c.gameObject, 0, this);
        foreach (GameObject root in roots) root.SetActive(true);
    }

    /// <summary>Adds the components and, as the scene has them, every component their code gets from its own object.</summary>
    static void AddComponents(GameObject go, IEnumerable<Type> components, List<Component> added)
    {
        foreach (Type t in components)
        {
            if (go.GetComponent(t) != null) continue;
            Component c = go.AddComponent(t);
            added?.Add(c);
            if (c is TMPro.TMP_Text) go.AddComponent<I2.Loc.Localize>();
            AddComponents(go, OwnComponentsRead(t), added);
        }
    }

    static readonly Dictionary<Type, Dictionary<FieldInfo, HashSet<Type>>> s_Reads = new Dictionary<Type, Dictionary<FieldInfo, HashSet<Type>>>();

    /// <summary>The components a class's code gets from its own object (GetComponent&lt;T&gt;(), transform.GetComponent&lt;T&gt;()).</summary>
    static IEnumerable<Type> OwnComponentsRead(Type type) => ComponentsRead(type, null);

    /// <summary>The components a class's code gets from the object a field holds (field.GetComponent&lt;T&gt;(), field.transform...);
    /// with no field, from its own object. Read from the compiled code, so the placeholder carries what the code reads.</summary>
    static IEnumerable<Type> ComponentsRead(Type type, FieldInfo field)
    {
        if (type.Assembly != Boot.GameAssembly) return Type.EmptyTypes;
        if (!s_Reads.TryGetValue(type, out var reads)) s_Reads[type] = reads = ScanReads(type);
        return reads.TryGetValue(field ?? OwnObject, out HashSet<Type> found) ? found : (IEnumerable<Type>)Type.EmptyTypes;
    }

    static readonly FieldInfo OwnObject = typeof(SceneLoader).GetField(nameof(roots), InstanceFields);

    static readonly Dictionary<short, OpCode> s_OpCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

    /// <summary>Walks each method's IL, following which object (this, a field's object, a copy of a field's prefab kept in a local)
    /// a GetComponent&lt;T&gt;() call reads from.</summary>
    static Dictionary<FieldInfo, HashSet<Type>> ScanReads(Type type)
    {
        var reads = new Dictionary<FieldInfo, HashSet<Type>>();
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        foreach (MethodBase m in type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all)))
        {
            byte[] il = m.GetMethodBody()?.GetILAsByteArray();
            var locals = new Dictionary<int, FieldInfo>();
            FieldInfo source = null, firstField = null;
            bool afterThis = false;
            for (int i = 0; il != null && i < il.Length;)
            {
                OpCode op = il[i] == 0xFE ? s_OpCodes[(short)(0xFE00 | il[i + 1])] : s_OpCodes[il[i]];
                int at = i + op.Size;
                i = at + OperandSize(op, il, at);
                FieldInfo next = null;
                bool wasThis = afterThis;
                afterThis = op == OpCodes.Ldarg_0 && !m.IsStatic;
                if (afterThis) next = OwnObject;
                else if (op == OpCodes.Ldfld && wasThis && TryResolveField(m, BitConverter.ToInt32(il, at)) is FieldInfo f && typeof(Object).IsAssignableFrom(f.FieldType))
                    firstField ??= next = f;
                else if (LocalIndex(op, il, at) is int load && op.Name.StartsWith("ldloc")) next = locals.GetValueOrDefault(load);
                else if (LocalIndex(op, il, at) is int store) { if (source != null) locals[store] = source; firstField = null; }
                else if (op == OpCodes.Call || op == OpCodes.Callvirt)
                {
                    MethodBase called = Resolve(m, il, at - op.Size);
                    if (called?.Name == "Instantiate") next = firstField;
                    else if (called?.Name == "get_transform" || called?.Name == "get_gameObject") next = source;
                    else if (called is MethodInfo g && g.IsGenericMethod && g.GetParameters().Length == 0 && source != null
                        && (g.Name == "GetComponent" || g.Name == "GetComponentInChildren"))
                    {
                        Type t = g.GetGenericArguments()[0];
                        t = Concrete.TryGetValue(t, out Type c) ? c : t;
                        if (typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !typeof(Transform).IsAssignableFrom(t) && (source != OwnObject || t != type))
                        {
                            if (!reads.TryGetValue(source, out HashSet<Type> set)) reads[source] = set = new HashSet<Type>();
                            set.Add(t);
                        }
                        next = source;
                    }
                    if (called is MethodInfo v && v.ReturnType == typeof(void)) firstField = null;
                }
                else if (op == OpCodes.Stfld || op == OpCodes.Pop || op.FlowControl != FlowControl.Next) firstField = null;
                source = next;
            }
        }
        return reads;
    }

    static int OperandSize(OpCode op, byte[] il, int at)
    {
        switch (op.OperandType)
        {
            case OperandType.InlineNone: return 0;
            case OperandType.ShortInlineBrTarget: case OperandType.ShortInlineI: case OperandType.ShortInlineVar: return 1;
            case OperandType.InlineVar: return 2;
            case OperandType.InlineI8: case OperandType.InlineR: return 8;
            case OperandType.InlineSwitch: return 4 + 4 * BitConverter.ToInt32(il, at);
            default: return 4;
        }
    }

    /// <summary>The local a stloc/ldloc instruction stores or loads, if it is one.</summary>
    static int? LocalIndex(OpCode op, byte[] il, int at)
    {
        if (!op.Name.StartsWith("stloc") && !op.Name.StartsWith("ldloc") || op.Name.StartsWith("ldloca")) return null;
        if (op.Name.Length > 6 && op.Name[5] == '.' && char.IsDigit(op.Name[6])) return op.Name[6] - '0';
        return op.OperandType == OperandType.ShortInlineVar ? il[at] : BitConverter.ToUInt16(il, at);
    }

    /// <summary>The method a call or callvirt at this IL offset calls, if there is one.</summary>
    static MethodBase Resolve(MethodBase m, byte[] il, int at)
    {
        if (at < 0 || at + 4 >= il.Length || (il[at] != 0x28 && il[at] != 0x6F)) return null;
        try { return m.Module.ResolveMethod(BitConverter.ToInt32(il, at + 1), GenericArguments(m.DeclaringType), m.IsGenericMethod ? m.GetGenericArguments() : null); }
        catch (ArgumentException) { return null; }
    }

    static FieldInfo TryResolveField(MethodBase m, int token)
    {
        try { return m.Module.ResolveField(token, GenericArguments(m.DeclaringType), m.IsGenericMethod ? m.GetGenericArguments() : null); }
        catch (ArgumentException) { return null; }
    }

    static Type[] GenericArguments(Type t) => t.IsGenericType ? t.GetGenericArguments() : null;

    static bool IsSerialized(FieldInfo f) =>
        !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute)) && !typeof(Delegate).IsAssignableFrom(f.FieldType)
        && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));

    /// <summary>Fills the project's serialized fields of target that are still null, as the scene file would have them.</summary>
    static void Fill(object target, GameObject owner, int depth, SceneLoader scene)
    {
        for (Type t = target.GetType(); t != null && t.Assembly == Boot.GameAssembly; t = t.BaseType)
        {
            FieldInfo[] fields = t.GetFields(InstanceFields).Where(IsSerialized).ToArray();
            foreach (FieldInfo f in fields)
            {
                object current = f.GetValue(target);
                if (current != null && !(current is Object o && !o)) continue;
                // A class's only field of a project type is the scene's object of that type; several fields of one type are several objects.
                bool single = fields.Count(g => g.FieldType == f.FieldType) == 1;
                object value = Placeholder(f.FieldType, f, owner, depth, scene, single);
                if (value != null) f.SetValue(target, value);
            }
        }
    }

    /// <summary>What the scene file holds for a field of this type: a scene object, a blank asset, a child carrying the component.</summary>
    static object Placeholder(Type type, FieldInfo field, GameObject owner, int depth, SceneLoader scene, bool share)
    {
        string fieldName = field.Name;
        if (type == typeof(string)) return "";
        if (type.IsArray) return type.GetArrayRank() == 1 && !type.GetElementType().IsArray ? Array.CreateInstance(type.GetElementType(), 0) : null;
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(type);
        if (!typeof(Object).IsAssignableFrom(type))
        {
            if (type.IsClass && type.Assembly == Boot.GameAssembly && type.IsDefined(typeof(SerializableAttribute)) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                object plain = Activator.CreateInstance(type);
                Fill(plain, owner, depth, scene);
                return plain;
            }
            return null;
        }
        Object shared = SharedAssets.FirstOrDefault(type.IsInstanceOfType);
        if (shared != null) return shared;
        bool component = typeof(Component).IsAssignableFrom(type), prefab = fieldName.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
        if (component && !typeof(Transform).IsAssignableFrom(type) && !prefab)
        {
            Component found = owner.GetComponent(type) ?? (share ? scene?.sceneObjects.FirstOrDefault(type.IsInstanceOfType) : null);
            if (found == null && share && scene != null && type.Assembly == Boot.GameAssembly)
                found = Object.FindObjectsOfType(type).Cast<Component>().FirstOrDefault(c => c.gameObject.scene.name == "DontDestroyOnLoad");
            if (found != null) return found;
        }
        type = Concrete.TryGetValue(type, out Type concrete) ? concrete : type;
        if (type.IsAbstract || (depth >= MaxDepth && (component || type == typeof(GameObject)))) return null;
        if (component || type == typeof(GameObject))
        {
            Type[] carried = Carried(type, field);
            bool ui = type == typeof(RectTransform) || owner.transform is RectTransform || carried.Any(IsUI);
            if (prefab) return Unwrap(Prefab(fieldName, depth + 1, (ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes).Concat(carried).ToArray()), type);
            // An object field whose code reads a project component is the scene's object holding it.
            Component holder = component && !typeof(Transform).IsAssignableFrom(type) ? null : carried.Where(t => t.Assembly == Boot.GameAssembly)
                .Select(t => scene?.sceneObjects.FirstOrDefault(t.IsInstanceOfType)).FirstOrDefault(c => c != null);
            if (holder != null) return Unwrap(holder.gameObject, type);
            var child = new GameObject(fieldName, ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            child.transform.SetParent(owner.transform, false);
            var added = new List<Component>();
            AddComponents(child, carried, added);
            if (share && scene != null && type.Assembly == Boot.GameAssembly) scene.sceneObjects.AddRange(added);
            foreach (Component c in added) Fill(c, child, depth + 1, scene);
            return Unwrap(child, type);
        }
        if (typeof(ScriptableObject).IsAssignableFrom(type))
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            so.name = fieldName;
            if (share && type.Assembly == Boot.GameAssembly) SharedAssets.Add(so);
            Fill(so, owner, depth + 1, null);
            return so;
        }
        if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1);
        if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(type, true) : null;
    }

    /// <summary>The components a placeholder for this field carries: the field's class and what the code reads from it.</summary>
    static Type[] Carried(Type type, FieldInfo field) =>
        (typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type) ? new[] { type } : Type.EmptyTypes)
        .Concat(ComponentsRead(field.DeclaringType, field)).Distinct().ToArray();

    static bool IsUI(Type t) => (t.Namespace ?? "").StartsWith("UnityEngine.UI") || t.Namespace == "TMPro";

    static object Unwrap(GameObject go, Type type) =>
        type == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(type) ? go.transform : (object)go.GetComponent(type);
}
