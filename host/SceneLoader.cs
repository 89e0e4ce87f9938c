// Builds scene objects as Unity's scene loading does: components are made on inactive objects, their inspector
// references are filled (missing art and widgets become blank placeholders), then the objects are activated.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Mirror;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>One scene load: Add the scene's objects, wire what a placeholder can't guess, then Activate.</summary>
public sealed class SceneLoader
{
    /// <summary>How deep placeholders get placeholders of their own (a scene's object is depth 0).</summary>
    const int MaxDepth = 6;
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

    /// <summary>A root object holding the given components (and what their code reads from their own object), inactive until Activate.</summary>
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
        GameObject go = NewChild(parent.gameObject, name, components.Contains(typeof(RectTransform)));
        AddComponents(go, components, sceneObjects);
        return go;
    }

    /// <summary>A prefab asset holding the given components, its references filled as the editor would have them.</summary>
    public static GameObject Prefab(string name, params Type[] components) => Prefab(name, 1, components);

    /// <summary>Children lists what code reads from the copy's children ("0": child 0), as Build makes them.</summary>
    static GameObject Prefab(string name, int depth, Type[] components, Dictionary<string, HashSet<Type>> children = null)
    {
        GameObject prefab = EngineLoop.CreatePrefab(name, components.Where(typeof(Transform).IsAssignableFrom).DefaultIfEmpty(typeof(Transform)).ToArray());
        s_Prefabs.Add(prefab);
        AddToAsset(prefab, components, depth, children);
        return prefab;
    }

    /// <summary>Adds components to a prefab and fills them; a prefab's references stay inside it, never reaching a scene.</summary>
    static void AddToAsset(GameObject go, IEnumerable<Type> components, int depth, Dictionary<string, HashSet<Type>> children = null)
    {
        var asset = new SceneLoader { isPrefab = true };
        AddComponents(go, components, asset.sceneObjects);
        if (children != null) Build(go, children.Where(c => c.Key != "").ToDictionary(c => c.Key, c => c.Value), asset.sceneObjects);
        foreach (Component c in asset.sceneObjects.ToList()) Fill(c, c.gameObject, depth, asset);
    }

    bool isPrefab;
    static readonly List<GameObject> s_Prefabs = new List<GameObject>();

    /// <summary>The classes a scene holds as its own objects (its managers, the map's objects): a reference to one finds the
    /// scene's object and is never a placeholder copy; a prefab may still carry one.</summary>
    public static readonly HashSet<Type> Managers = new HashSet<Type>();

    /// <summary>Wiring: puts components on an object of the scene or on a prefab, with what their code reads, filled as the editor would.</summary>
    public void Carry(GameObject go, params Type[] components)
    {
        if (go.scene.IsValid()) AddComponents(go, components, sceneObjects);
        else AddToAsset(go, components, 1);
    }

    readonly List<Action<Component[]>> wiring = new List<Action<Component[]>>();

    /// <summary>Wiring a placeholder can't guess, run on every component of type T in the scene once the references are filled.</summary>
    public void Wire<T>(Action<T> wire) => wiring.Add(all => { foreach (T c in all.OfType<T>()) wire(c); });

    /// <summary>Fills the null references of every scene object, runs the wiring, then activates the roots in the order they were added.</summary>
    public void Activate()
    {
        s_Prefabs.Clear();
        foreach (Component c in sceneObjects.ToList()) Fill(c, c.gameObject, 0, this);
        // The wiring reaches the scene's objects and the prefabs it references.
        foreach (var wire in wiring) wire(roots.Concat(s_Prefabs).SelectMany(r => r.GetComponentsInChildren<Component>(true)).ToArray());
        s_Prefabs.Clear();
        foreach (Component c in sceneObjects.ToList()) Fill(c, c.gameObject, 0, this);
        foreach (GameObject root in roots) root.SetActive(true);
    }

    static GameObject NewChild(GameObject parent, string name, bool ui)
    {
        var child = new GameObject(name, ui || parent.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
        child.transform.SetParent(parent.transform, false);
        return child;
    }

    /// <summary>Adds the components and, as the scene has them, what their code reads from their own object and its children.</summary>
    static void AddComponents(GameObject go, IEnumerable<Type> components, List<Component> added)
    {
        foreach (Type t in components)
        {
            if (typeof(Transform).IsAssignableFrom(t) || go.GetComponent(t) != null) continue;
            // A networked script needs a NetworkIdentity on its object or a parent, as the editor adds it.
            if (typeof(Mirror.NetworkBehaviour).IsAssignableFrom(t) && go.GetComponentInParent<Mirror.NetworkIdentity>(true) == null)
                go.AddComponent<Mirror.NetworkIdentity>();
            Component c = go.AddComponent(t);
            added.Add(c);
            if (c is TMPro.TMP_Text) go.AddComponent<I2.Loc.Localize>();
            if (c is SpriteRenderer renderer) renderer.sprite = BlankSprite();
            // The parts a widget is made of in the editor: an input field's text and placeholder, a scroll view's viewport and content,
            // the background image of an input field or a toggle.
            if (c is TMPro.TMP_InputField input)
                (input.textComponent, input.placeholder) = (NewChild(go, "Text", true).AddComponent<TMPro.TextMeshProUGUI>(), NewChild(go, "Placeholder", true).AddComponent<TMPro.TextMeshProUGUI>());
            if ((c is TMPro.TMP_InputField || c is UnityEngine.UI.Toggle) && go.GetComponent<UnityEngine.UI.Image>() == null) go.AddComponent<UnityEngine.UI.Image>();
            if (c is UnityEngine.UI.ScrollRect scroll)
                (scroll.viewport, scroll.content) = ((RectTransform)NewChild(go, "Viewport", true).transform, (RectTransform)NewChild(go, "Content", true).transform);
            Build(go, ObjectsRead(t, OwnObject), added);
        }
    }

    /// <summary>Makes the children the paths name ("1/0": child 0 of child 1) and puts on each object the components read from it.</summary>
    static void Build(GameObject go, Dictionary<string, HashSet<Type>> paths, List<Component> added)
    {
        foreach (var (path, types) in paths.OrderBy(p => p.Key.Length))
        {
            GameObject at = go;
            foreach (int k in path.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse))
            {
                while (at.transform.childCount <= k) NewChild(at, "child " + at.transform.childCount, types.Any(IsUI));
                at = at.transform.GetChild(k).gameObject;
            }
            AddComponents(at, types, added);
        }
    }

    static Dictionary<FieldInfo, Dictionary<string, HashSet<Type>>> s_FieldReads;
    static readonly Dictionary<Type, Dictionary<string, HashSet<Type>>> s_OwnReads = new Dictionary<Type, Dictionary<string, HashSet<Type>>>();
    static readonly FieldInfo OwnObject = typeof(SceneLoader).GetField(nameof(roots), InstanceFields);
    static readonly Dictionary<string, HashSet<Type>> Nothing = new Dictionary<string, HashSet<Type>>();

    /// <summary>What the game's code reads from the object a field holds (OwnObject: what a class reads from its own object):
    /// by child path, the components it gets there (field.GetComponent&lt;T&gt;(), transform.GetChild(1).GetComponent&lt;T&gt;(),
    /// Instantiate(other.prefab).GetComponent&lt;T&gt;()). Read from the compiled code, so a placeholder holds what the code reads.</summary>
    static Dictionary<string, HashSet<Type>> ObjectsRead(Type type, FieldInfo field)
    {
        if (s_FieldReads == null)
        {
            s_FieldReads = new Dictionary<FieldInfo, Dictionary<string, HashSet<Type>>>();
            foreach (Type t in Boot.GameAssembly.GetTypes()) ScanReads(t);
        }
        return (field == OwnObject ? s_OwnReads.GetValueOrDefault(type) : s_FieldReads.GetValueOrDefault(field)) ?? Nothing;
    }

    static readonly Dictionary<short, OpCode> s_OpCodes = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static)
        .Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);

    /// <summary>Walks each method's IL, following which object (this, a field's object, a prefab copy kept in a local, a child by
    /// constant index) a GetComponent&lt;T&gt;() or GetChild(k) call reads from.</summary>
    static void ScanReads(Type type)
    {
        void Read((FieldInfo root, string path) at, Type t)
        {
            Dictionary<string, HashSet<Type>> paths = at.root == OwnObject ? s_OwnReads.GetValueOrDefault(type) : s_FieldReads.GetValueOrDefault(at.root);
            if (paths == null && at.root == OwnObject) s_OwnReads[type] = paths = new Dictionary<string, HashSet<Type>>();
            else if (paths == null) s_FieldReads[at.root] = paths = new Dictionary<string, HashSet<Type>>();
            if (!paths.TryGetValue(at.path, out HashSet<Type> set)) paths[at.path] = set = new HashSet<Type>();
            if (t != null) set.Add(t);
        }
        const BindingFlags all = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        MethodBase[] methods = type.GetMethods(all).Cast<MethodBase>().Concat(type.GetConstructors(all)).ToArray();
        // A field the code fills from a child (rt = transform.GetChild(1).GetComponent<RectTransform>()) stands for that child, one filled
        // from a prefab's copy (canvas = Instantiate(prefab).GetComponent<Canvas>()) for that prefab.
        var aliases = new Dictionary<FieldInfo, (FieldInfo, string)>();
        foreach (MethodBase m in methods.Concat(methods))
        {
            byte[] il = m.GetMethodBody()?.GetILAsByteArray();
            var locals = new Dictionary<int, (FieldInfo, string)>();
            (FieldInfo root, string path)? source = null;
            FieldInfo firstField = null;
            bool afterField = false, argsStarted = false;
            int? constant = null;
            for (int i = 0; il != null && i < il.Length;)
            {
                OpCode op = il[i] == 0xFE ? s_OpCodes[(short)(0xFE00 | il[i + 1])] : s_OpCodes[il[i]];
                int at = i + op.Size;
                i = at + OperandSize(op, il, at);
                // The first object a call's arguments load (a.b.prefab: the end of the chain) is what Instantiate copies.
                if (afterField && op != OpCodes.Ldfld && op != OpCodes.Ldsfld && !argsStarted) (firstField, argsStarted) = (source?.root, true);
                // A call's first argument loaded from a parameter or a local that holds no field's object: not a known prefab.
                if (!argsStarted && op.Name.StartsWith("ldloc") && !op.Name.StartsWith("ldloca") && locals.TryGetValue(LocalIndex(op, il, at).Value, out var kept))
                    (firstField, argsStarted) = (kept.Item1, true);
                else if (!argsStarted && ((op.Name.StartsWith("ldarg") && op != OpCodes.Ldarg_0) || op.Name.StartsWith("ldloc"))) argsStarted = true;
                (FieldInfo, string)? next = null;
                int? pushed = op.Name.StartsWith("ldc.i4") ? (op.OperandType == OperandType.InlineNone ? (op.Name.EndsWith("m1") ? -1 : op.Name[^1] - '0')
                    : op.OperandType == OperandType.ShortInlineI ? (sbyte)il[at] : BitConverter.ToInt32(il, at)) : null;
                afterField = false;
                if (op == OpCodes.Ldarg_0 && !m.IsStatic) next = (OwnObject, "");
                else if ((op == OpCodes.Ldfld || op == OpCodes.Ldsfld) && TryResolveField(m, BitConverter.ToInt32(il, at)) is FieldInfo f
                    && typeof(Object).IsAssignableFrom(f.FieldType))
                {
                    next = aliases.TryGetValue(f, out var alias) ? alias : (f, "");
                    afterField = true;
                }
                else if (pushed != null) next = source;
                else if (LocalIndex(op, il, at) is int load && op.Name.StartsWith("ldloc")) next = locals.TryGetValue(load, out var held) ? held : null;
                else if (LocalIndex(op, il, at) is int store) { if (source != null) locals[store] = source.Value; (firstField, argsStarted) = (null, false); }
                else if (op == OpCodes.Call || op == OpCodes.Callvirt)
                {
                    MethodBase called = Resolve(m, il, at - op.Size);
                    string name = called?.Name;
                    if (name == "Instantiate" && firstField != null) next = (firstField, "");
                    else if (name == "get_transform" || name == "get_gameObject") next = source;
                    else if (name == "GetChild" && constant >= 0 && source != null) next = (source.Value.root, source.Value.path + "/" + constant);
                    else if (called is MethodInfo g && g.IsGenericMethod && g.GetParameters().Length == 0 && source != null
                        && (name == "GetComponent" || name == "GetComponentInChildren"))
                    {
                        Type t = g.GetGenericArguments()[0];
                        t = Concrete.TryGetValue(t, out Type c) ? c : t;
                        // A component the code only tests for (GetComponent<T>() != null) is not one it needs.
                        string test = Resolve(m, il, il[i] == 0x14 ? i + 1 : i)?.Name;
                        bool probe = (il[i] == 0x14 && (test == "op_Equality" || test == "op_Inequality")) || test == "op_Implicit";
                        // On its own object a class needs the engine's parts it fetches and the project's scripts it fetches when it
                        // wakes (Awake, Start, OnEnable); later fetches of scripts depend on what kind of object it is.
                        bool own = source.Value.root == OwnObject && source.Value.path == "";
                        bool ok = !probe && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !(own && t == type)
                            && (!own || t.Assembly != Boot.GameAssembly || m.Name == "Awake" || m.Name == "Start" || m.Name == "OnEnable");
                        Read(source.Value, ok && (!typeof(Transform).IsAssignableFrom(t) || t == typeof(RectTransform)) ? t : null);
                        next = source;
                    }
                    if (called is MethodInfo v && v.ReturnType == typeof(void)) (firstField, argsStarted) = (null, false);
                }
                else if (op == OpCodes.Stfld && source != null && (source.Value.path.Length > 0 || source.Value.root.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0) && TryResolveField(m, BitConverter.ToInt32(il, at)) is FieldInfo target && target.DeclaringType == type)
                    aliases[target] = source.Value;
                if (op == OpCodes.Stfld || op == OpCodes.Pop || op.FlowControl == FlowControl.Branch || op.FlowControl == FlowControl.Cond_Branch || op.FlowControl == FlowControl.Return)
                    (firstField, argsStarted) = (null, false);
                if (next?.Item2.Length > 0) Read(next.Value, null);
                source = next;
                constant = pushed;
            }
        }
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
                // An optional slot (pf_MuzzleFlash_OPTIONAL) is left empty, and so is a slot the code fills in game (what a minimap marker shows).
                if (f.Name.EndsWith("_OPTIONAL") || f.GetCustomAttributes<HeaderAttribute>().Any(h => h.header == "ADDED IN GAME")) continue;
                // A public field of a project component is the code's own reference, set while it runs; the inspector sets the others
                // and the prefabs.
                if (!f.IsDefined(typeof(SerializeField)) && f.FieldType.Assembly == Boot.GameAssembly && typeof(Component).IsAssignableFrom(f.FieldType)
                    && f.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) < 0) continue;
                // A class's only field of a project type is the scene's object of that type; several fields of one type are several objects.
                bool single = fields.Count(g => g.FieldType == f.FieldType) == 1 && !Repeated.Contains(f.FieldType);
                object value = Placeholder(f.FieldType, f, owner, depth, scene, single);
                if (value != null) f.SetValue(target, value);
            }
        }
    }

    /// <summary>The project's types some class holds several fields of (a settings row, a button): pieces a scene has many of, so a
    /// class's only field of such a type is its own object too.</summary>
    static readonly HashSet<Type> Repeated = Boot.GameAssembly.GetTypes().SelectMany(t => t.GetFields(InstanceFields).Where(IsSerialized)
        .GroupBy(f => f.FieldType).Where(g => g.Count() > 1 && g.Key.Assembly == Boot.GameAssembly).Select(g => g.Key)).ToHashSet();

    /// <summary>What the scene file holds for a field of this type: a scene object, a blank asset, a child carrying the component.</summary>
    static object Placeholder(Type type, FieldInfo field, GameObject owner, int depth, SceneLoader scene, bool share)
    {
        if (type == typeof(string)) return "";
        if (type.IsArray) return type.GetArrayRank() == 1 && !type.GetElementType().IsArray ? Array.CreateInstance(type.GetElementType(), 0) : null;
        // A list of sounds holds the variants the code picks one of at random: one blank clip.
        if (type == typeof(List<AudioClip>)) return new List<AudioClip> { new AudioClip() };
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
        bool component = typeof(Component).IsAssignableFrom(type) && !typeof(Transform).IsAssignableFrom(type);
        bool prefab = field.Name.IndexOf("prefab", StringComparison.OrdinalIgnoreCase) >= 0;
        if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject))
        {
            var read = new Dictionary<string, HashSet<Type>>(ObjectsRead(field.DeclaringType, field));
            read[""] = new HashSet<Type>((component ? new[] { type } : Type.EmptyTypes).Concat(read.GetValueOrDefault("") ?? Enumerable.Empty<Type>()));
            // A prefab field named after a networked script (prefab_GameSyncVars) is the object spawned with it.
            if (prefab && Boot.GameAssembly.GetType(field.Name.Substring(field.Name.IndexOf('_') + 1)) is Type named && typeof(NetworkBehaviour).IsAssignableFrom(named)) read[""].Add(named);
            if (!prefab)
            {
                // An object whose code reads another project component from it is the scene's object holding that component.
                Component holder = read[""].Where(t => t.Assembly == Boot.GameAssembly && t != type)
                    .Select(t => scene?.sceneObjects.FirstOrDefault(t.IsInstanceOfType)).FirstOrDefault(c => c != null);
                if (holder != null)
                {
                    var more = new List<Component>();
                    AddComponents(holder.gameObject, read[""].Select(t => Concrete.GetValueOrDefault(t, t)), more);
                    foreach (Component c in more) Fill(c, c.gameObject, depth + 1, scene);
                    return Unwrap(holder.gameObject, type);
                }
                Component found = component ? owner.GetComponent(type) : null;
                if (found == null && component && share && scene != null && type.Assembly == Boot.GameAssembly)
                    found = scene.sceneObjects.FirstOrDefault(type.IsInstanceOfType) ?? (scene.isPrefab ? null
                        : Object.FindObjectsOfType(type).Cast<Component>().FirstOrDefault(c => c.gameObject.scene.name == "DontDestroyOnLoad"));
                if (found != null) return found;
            }
            type = Concrete.GetValueOrDefault(type, type);
            if (type.IsAbstract || depth >= MaxDepth || (!prefab && Managers.Contains(type))) return null;
            if (!prefab) read[""].ExceptWith(Managers);
            read[""] = new HashSet<Type>(read[""].Select(t => Concrete.GetValueOrDefault(t, t)));
            // A Transform field is given a RectTransform: code hands it on to UI code that reads one.
            bool ui = typeof(Transform).IsAssignableFrom(type) || owner.transform is RectTransform || read[""].Any(IsUI);
            if (prefab) return Unwrap(Prefab(field.Name, depth + 1, (ui ? new[] { typeof(RectTransform) } : Type.EmptyTypes).Concat(read[""]).ToArray(), read), type);
            GameObject child = NewChild(owner, field.Name, ui);
            var added = new List<Component>();
            Build(child, read, added);
            if (share && scene != null && type.Assembly == Boot.GameAssembly) scene.sceneObjects.AddRange(added);
            foreach (Component c in added) Fill(c, c.gameObject, depth + 1, scene);
            return Unwrap(child, type);
        }
        // An abstract asset field (RuntimeSet_SO<BotPlayer>) holds the game's one asset class of that kind.
        if (type.IsAbstract && typeof(ScriptableObject).IsAssignableFrom(type))
            type = Boot.GameAssembly.GetTypes().SingleOrDefault(t => !t.IsAbstract && type.IsAssignableFrom(t)) ?? type;
        if (type.IsAbstract) return null;
        if (typeof(ScriptableObject).IsAssignableFrom(type))
        {
            ScriptableObject so = ScriptableObject.CreateInstance(type);
            so.name = field.Name;
            if (share && type.Assembly == Boot.GameAssembly) SharedAssets.Add(so);
            Fill(so, owner, depth + 1, null);
            return so;
        }
        if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(1, 1);
        if (type == typeof(Sprite)) return BlankSprite();
        if (type == typeof(Material)) return BlankMaterial();
        return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
            ? Activator.CreateInstance(type, true) : null;
    }

    /// <summary>A material with no shader properties; the stand-in makes materials only as copies, so the first is an empty shell's copy.</summary>
    static Material BlankMaterial()
    {
        var shell = (Material)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(Material));
        typeof(Material).GetField("m_Properties", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(shell, new Dictionary<string, object>());
        return new Material(shell);
    }

    public static Sprite BlankSprite() => Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

    /// <summary>Whether an object holding this component is a UI object (has a RectTransform).</summary>
    static bool IsUI(Type t) => (t.Namespace ?? "").StartsWith("UnityEngine.UI") || t.Namespace == "TMPro" || t == typeof(RectTransform)
        || ObjectsRead(t, OwnObject).TryGetValue("", out HashSet<Type> own) && own.Contains(typeof(RectTransform));

    static object Unwrap(GameObject go, Type type) =>
        type == typeof(GameObject) ? go : typeof(Transform).IsAssignableFrom(type) ? go.transform : (object)go.GetComponent(type);
}
