// A stand-in for the Unity engine: Resources, Instantiate's cloning, prefab placeholders and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        byte[] data = new byte[0];
        public TextAsset() { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text ?? ""); }
        internal TextAsset(string name, byte[] bytes) { _name = name; data = bytes; }
        public string text
        {
            get
            {
                int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
                return Encoding.UTF8.GetString(data, skip, data.Length - skip);
            }
        }
        public byte[] bytes { get { return data; } }
        public override string ToString() { return text; }
    }

    // A text asset is a file under a folder named "Resources" below a root the host gives (Engine.AddResourcesRoot);
    // any other asset is a blank placeholder named after the last part of its path (see Placeholders).
    public static class Resources
    {
        internal static readonly List<string> roots = new List<string>();
        internal static Dictionary<string, string> index;
        internal static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
        static readonly string[] textExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".tsv", ".htm", ".html", ".yaml", ".yml", ".fnt", ".md" };

        static Dictionary<string, string> Index
        {
            get
            {
                if (index != null) return index;
                index = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string root in roots.Where(Directory.Exists))
                    foreach (string dir in Directory.EnumerateDirectories(root, "*", SearchOption.AllDirectories).Prepend(root))
                    {
                        if (!string.Equals(Path.GetFileName(dir.TrimEnd('/', '\\')), "Resources", StringComparison.OrdinalIgnoreCase)) continue;
                        foreach (string f in Directory.EnumerateFiles(dir, "*", SearchOption.AllDirectories))
                        {
                            if (!textExtensions.Contains(Path.GetExtension(f).ToLowerInvariant())) continue;
                            string key = Path.ChangeExtension(Path.GetRelativePath(dir, f), null).Replace('\\', '/');
                            if (!index.ContainsKey(key)) index[key] = f;
                        }
                    }
                return index;
            }
        }

        static string Norm(string path) { return (path ?? "").Replace('\\', '/').Trim('/'); }
        // The field values of the prefab at a path: a file "<name>.prefab.json" beside the text assets.
        internal static string PrefabValues(string path) { return Index.TryGetValue(Norm(path) + ".prefab", out string f) ? f : null; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
        public static Object Load(string path, Type systemTypeInstance)
        {
            path = Norm(path);
            if (Index.TryGetValue(path, out string file))
                return typeof(TextAsset).IsAssignableFrom(systemTypeInstance) || systemTypeInstance.IsAssignableFrom(typeof(TextAsset))
                    ? new TextAsset(Path.GetFileName(path), File.ReadAllBytes(file)) : null;
            if (systemTypeInstance == typeof(TextAsset)) return null;
            // A path with no text asset still yields an object here: a blank placeholder
            // GameObject or component, or a new instance of any other type with a parameterless
            // constructor, kept in the cache under the lowercased path and type. Unity's
            // Resources.Load returns null for a path it can't find.
            Type type = systemTypeInstance == typeof(Object) ? typeof(GameObject) : systemTypeInstance;
            string key = path.ToLowerInvariant();
            if (cache.TryGetValue((key, type), out Object found) && found) return found;
            Object asset;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = Placeholders.Build(path);
                asset = type == typeof(GameObject) ? go : go.GetComponent(type);
                if (asset == null) return null;
            }
            else if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            else { asset = (Object)Activator.CreateInstance(type); asset._name = Path.GetFileName(path); }
            cache[(key, type)] = asset;
            return asset;
        }

        public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
        public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string prefix = Norm(path) + "/";
            IEnumerable<string> names = Index.Keys.Concat(Engine.extraComponents.Keys).Concat(Engine.builders.Keys)
                .Where(k => k.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) && k.IndexOf('/', prefix.Length) < 0)
                .Distinct(StringComparer.OrdinalIgnoreCase);
            return names.Select(n => Load(n, systemTypeInstance)).Where(o => o != null).ToArray();
        }

        /// <summary>
        /// This method has an empty body in this stub and frees nothing, while Unity's UnloadAsset
        /// releases the loaded data of the asset.
        /// </summary>
        public static void UnloadAsset(Object assetToUnload) { }
        /// <summary>
        /// This returns an operation that is already done and unloads nothing, while Unity's
        /// UnloadUnusedAssets unloads the assets that are no longer referenced.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { done = true }; }
    }

    // Builds the blank objects that stand for prefabs and scene roots.
    internal static class Placeholders
    {
        static Dictionary<string, Type> behaviourTypes;

        internal static Type BehaviourType(string name)
        {
            if (behaviourTypes == null)
            {
                behaviourTypes = new Dictionary<string, Type>();
                foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                {
                    Type[] types;
                    try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                    foreach (Type t in types)
                        if (typeof(MonoBehaviour).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericTypeDefinition && !behaviourTypes.ContainsKey(t.Name))
                            behaviourTypes[t.Name] = t;
                }
            }
            return behaviourTypes.TryGetValue(name, out Type found) ? found : null;
        }

        // A prefab or scene root placeholder: the MonoBehaviour of the same class name, the host's extra components,
        // blank placeholders in unset serialized fields, then the host's builder.
        internal static GameObject Build(string path)
        {
            string name = Path.GetFileName(path);
            GameObject go = new GameObject(name, true);
            Type own = BehaviourType(name);
            if (own != null) go.AddComponent(own);
            AddExtras(go, path, name);
            if (Resources.PrefabValues(path) is string values) SetValues(go, values);
            foreach (Component c in go.comps.ToArray()) Fill(c, name, 0);
            if (Engine.builders.TryGetValue(path, out Action<GameObject> b) || Engine.builders.TryGetValue(name, out b))
                try { b(go); } catch (Exception e) { Debug.LogException(e); }
            return go;
        }

        // Top-level keys are serialized field names of the root's components; values are read as the field's type.
        static void SetValues(GameObject go, string file)
        {
            using System.Text.Json.JsonDocument doc = System.Text.Json.JsonDocument.Parse(File.ReadAllText(file));
            var options = new System.Text.Json.JsonSerializerOptions { IncludeFields = true };
            foreach (System.Text.Json.JsonProperty p in doc.RootElement.EnumerateObject())
                foreach (Component c in go.comps)
                    if (SerializedFields(c.GetType(), false).FirstOrDefault(f => f.Name == p.Name) is FieldInfo f)
                    {
                        f.SetValue(c, System.Text.Json.JsonSerializer.Deserialize(p.Value, f.FieldType, options));
                        break;
                    }
        }

        static void AddExtras(GameObject go, params string[] keys)
        {
            foreach (string k in keys.Distinct(StringComparer.OrdinalIgnoreCase))
                if (Engine.extraComponents.TryGetValue(k, out List<Type> types))
                    foreach (Type t in types) if (go.GetComponent(t) == null) go.AddComponent(t);
        }

        // Serialized fields: public or [SerializeField], not static, readonly or [NonSerialized].
        internal static IEnumerable<FieldInfo> SerializedFields(Type type, bool allOwn)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsInitOnly && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !typeof(Delegate).IsAssignableFrom(f.FieldType)
                        && (f.IsPublic || f.IsDefined(typeof(SerializeField), false) || allOwn && t.Assembly == typeof(Object).Assembly))
                        yield return f;
        }

        static bool IsList(Type t) { return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>); }
        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t != typeof(string) && !t.IsArray && !IsList(t)
                && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        // Fills the unset serialized fields of an object that belongs to the placeholder holding `owner`; a reference that the
        // Inspector hides can't be set in a prefab and stays null.
        static void Fill(object target, Component owner, string path, int depth)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType(), false))
            {
                object v = f.GetValue(target);
                if (v is Object o ? o : v != null) continue;
                Type t = f.FieldType;
                object blank = null;
                if (t == typeof(string)) blank = "";
                else if (t.IsArray) blank = Array.CreateInstance(t.GetElementType(), 0);
                else if (IsList(t)) blank = Activator.CreateInstance(t);
                else if (IsSerializableClass(t)) { blank = Activator.CreateInstance(t, true); if (depth < 4) Fill(blank, owner, path, depth + 1); }
                else if (typeof(Object).IsAssignableFrom(t) && depth < 3 && !t.IsAbstract && !Recursive(t, owner) && !f.IsDefined(typeof(HideInInspector), false))
                {
                    if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
                    {
                        GameObject child = new GameObject(f.Name, true);
                        child.transform._parent = owner.transform;
                        owner.transform.children.Add(child.transform);
                        string childPath = path + "/" + f.Name;
                        blank = t == typeof(GameObject) ? child : (object)child.AddComponent(t);
                        AddExtras(child, childPath);
                        foreach (Component c in child.comps.ToArray()) Fill(c, childPath, depth + 1);
                    }
                    else if (t.GetConstructor(Type.EmptyTypes) != null)
                    {
                        Object asset = (Object)Activator.CreateInstance(t);
                        asset._name = f.Name;
                        blank = asset;
                    }
                }
                if (blank != null) f.SetValue(target, blank);
            }
        }
        static void Fill(Component c, string path, int depth) { Fill(c, c, path, depth); }

        // A script type already present on the holder or above it is not placed again (no endless nesting).
        static bool Recursive(Type t, Component owner)
        {
            return t.Assembly != typeof(Object).Assembly && owner.gameObject.Ancestors().Any(g => g.comps.Any(t.IsInstanceOfType));
        }
    }

    internal static class Cloner
    {
        internal static Object Instantiate(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                Object copy = original.Copy();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = CloneTree(src, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component c) CopyFields(c, pair.Value, map, 0);
            root._name = src._name + "(Clone)";
            Transform t = root.transform;
            if (parent != null)
            {
                t._parent = parent;
                parent.children.Add(t);
                if (worldPositionStays && position == null)
                {
                    t.position = src.transform.position;
                    t.rotation = src.transform.rotation;
                }
            }
            if (position != null) { t.position = position.Value; t.rotation = rotation.Value; }
            Publish(root);
            return map[original];
        }

        // Turns a built tree into live scene objects: Awake and OnEnable run where it is active.
        internal static void Publish(GameObject root)
        {
            foreach (GameObject g in root.Tree(true).ToArray())
            {
                g.asset = false;
                Engine.objects.Add(g);
                foreach (Component c in g.comps) if (c is MonoBehaviour mb) Engine.behaviours.Add(mb); else if (c is Animator a) Engine.animators.Add(a);
            }
            Engine.Refresh(root);
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src._name, true) { layer = src.layer };
            g.active = src.active;
            map[src] = g;
            map[src.transform] = g.transform;
            foreach (Component c in src.comps.Skip(1))
                if (!c.destroyed) map[c] = Engine.Create(c.GetType(), g);
            foreach (Transform child in src.transform.children)
            {
                if (child.destroyed) continue;
                GameObject cg = CloneTree(child.gameObject, map);
                cg.transform._parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth)
        {
            foreach (FieldInfo f in Placeholders.SerializedFields(from.GetType(), true))
                if (TryClone(f.GetValue(from), f.FieldType, map, depth, out object v)) f.SetValue(to, v);
        }

        static bool TryClone(object v, Type type, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || type.IsPrimitive || type.IsEnum || v.GetType().IsPrimitive) return true; // a boxed number too
            if (v is Object o) { result = map.TryGetValue(o, out Object m) ? m : o; return true; }
            if (type.IsValueType) return true;
            if (depth > 7) return false;
            if (v is Array a)
            {
                Type et = a.GetType().GetElementType();
                Array copy = Array.CreateInstance(et, a.Length);
                for (int i = 0; i < a.Length; i++) if (TryClone(a.GetValue(i), et, map, depth + 1, out object e)) copy.SetValue(e, i);
                result = copy;
                return true;
            }
            Type vt = v.GetType();
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type et = vt.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(vt);
                foreach (object e in (IList)v) copy.Add(TryClone(e, et, map, depth + 1, out object c) ? c : null);
                result = copy;
                return true;
            }
            if (vt.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && vt.Namespace?.StartsWith("System") != true)
            {
                object copy;
                try { copy = Activator.CreateInstance(vt, true); } catch (MissingMethodException) { copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt); }
                CopyFields(v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return false;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done, activation = true;
        internal float progressValue;
        internal Action activate;
        public bool isDone { get { return done; } }
        public float progress { get { return done ? 1f : progressValue; } }
        public bool allowSceneActivation { get { return activation; } set { activation = value; } }
        /// <summary>
        /// This value is stored but never read in this stub; in Unity it sets the order in which
        /// pending asynchronous operations run.
        /// </summary>
        public int priority { get; set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }


    // A scene is one root object named like the scene, built like a prefab placeholder (Engine.AddComponents/AddBuilder
    // with the scene's name). Loads happen at the start of the next frame; a single load destroys the roots not kept
    // by DontDestroyOnLoad, the latest first (a scene's later roots, such as the battle UI over the Game, before its first).
    public static class SceneManager
    {
        internal static string activeName = "";
        static readonly List<AsyncOperation> pending = new List<AsyncOperation>();

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadSceneAsync(sceneName, mode).progressValue = 0.9f; }
        /// <summary>
        /// The build index is turned into its decimal text and loaded as the scene of that name, so
        /// index 2 loads a scene named "2". Unity instead looks the index up in the scene list of
        /// the build settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex.ToString()); }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            op.activate = () => Load(sceneName, mode);
            pending.Add(op);
            return op;
        }

        internal static void Tick()
        {
            foreach (AsyncOperation op in pending.ToArray())
            {
                if (op.progressValue < 0.9f) { op.progressValue = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                pending.Remove(op);
                try { op.activate(); } catch (Exception e) { Debug.LogException(e); }
                op.done = true;
            }
        }

        static void Load(string sceneName, LoadSceneMode mode)
        {
            Debug.Log("Loading scene " + sceneName + (mode == LoadSceneMode.Additive ? " (additive)" : ""));
            if (mode == LoadSceneMode.Single)
            {
                foreach (GameObject g in Engine.objects.ToArray().Reverse())
                    if (!g.destroyed && g.transform.parent == null && !g.dontDestroy) Engine.DestroyNow(g);
                activeName = sceneName;
                Time.levelLoadTime = Time.time;
            }
            GameObject root = Placeholders.Build(sceneName);
            Cloner.Publish(root);
        }
    }
}
