// A stand-in for the Unity engine: the frame loop, the MonoBehaviour life cycle, coroutines, Invoke and Destroy.
//
// The host runs the game with these calls (all on UnityEngine.Engine):
//   Engine.RunFrame()                      one frame: Time advances by FrameStep * Time.timeScale, scene loads happen,
//                                          then Start, FixedUpdate, Update, Invoke, coroutines, LateUpdate, animation
//                                          events, end-of-frame coroutines and deferred Destroy.
//   Engine.FrameStep                       seconds of one frame (1/30 by default).
//   Engine.DataFolder                      folder of PlayerPrefs and Application.persistentDataPath/temporaryCachePath.
//   Engine.AddResourcesRoot(folder)        a folder searched for folders named "Resources" (text assets; a file
//                                          "<path>.prefab.json" gives the field values of the prefab at <path>).
//   Engine.AddComponents(name, types)      extra components of the scene root or prefab placeholder of that name/path.
//   Engine.AddBuilder(name, action)        a call that finishes the scene root or prefab placeholder of that name/path.
//   Engine.AddAnimationEvent(state, method) the method an Animator state's clip fires (SendMessage) at its end.
//   Engine.SetDefaultState(animator, state) the state its controller starts in, played whenever the Animator comes on.
//   Engine.AddPersistentListener(event, call[, argument]) a call wired in the Inspector (with its fixed argument):
//                                          Instantiate's copy calls the copy's object.
//   Engine.QuitRequested                   set by Application.Quit, which sends OnApplicationQuit to the live objects;
//                                          a new start in one process clears it.
//   Engine.SetPointer(position, pressed)   mouse position and left-button state read by Input from the next frame.
// Elsewhere: Application.platform (settable, WindowsPlayer by default) and, for tests only,
// UnityEngine.Purchasing.UnityPurchasing.SetTestPurchaseResult(receiptFor).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static float FrameStep = 1f / 30f;
        public static bool QuitRequested { get; set; }
        public static string DataFolder
        {
            get { return dataFolder ?? (dataFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "unity-standin")); }
            set { dataFolder = value; PlayerPrefs.Reload(); }
        }
        static string dataFolder;

        public static void AddResourcesRoot(string folder) { Resources.roots.Add(folder); Resources.index = null; }
        // An entry of the table applies to the loads after it: the placeholders loaded before are built again.
        public static void AddComponents(string name, params Type[] types)
        {
            if (!extraComponents.TryGetValue(name, out List<Type> list)) extraComponents[name] = list = new List<Type>();
            list.AddRange(types);
            Resources.cache.Clear();
        }
        public static void AddBuilder(string name, Action<GameObject> build)
        {
            builders[name] = builders.TryGetValue(name, out Action<GameObject> b) ? b + build : build;
            Resources.cache.Clear();
        }
        // An event of a state's clip, at its end or (atStart) at its start.
        public static void AddAnimationEvent(string stateName, string methodName, bool atStart = false)
        {
            var events = atStart ? animationStartEvents : animationEvents;
            if (!events.TryGetValue(stateName, out List<string> list)) events[stateName] = list = new List<string>();
            list.Add(methodName);
        }
        public static void SetDefaultState(Animator animator, string stateName) { animator.defaultState = stateName; }
        public static void AddPersistentListener(Events.UnityEventBase unityEvent, Delegate call, object argument = null)
        {
            unityEvent.persistent.Add(new Events.PersistentCall { target = (MonoBehaviour)call.Target, method = call.Method.Name, argument = argument });
        }
        public static void SetPointer(Vector3 position, bool pressed) { Input.Set(position, pressed); }

        internal static readonly Dictionary<string, List<Type>> extraComponents = new Dictionary<string, List<Type>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, Action<GameObject>> builders = new Dictionary<string, Action<GameObject>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, List<string>> animationEvents = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
        internal static readonly Dictionary<string, List<string>> animationStartEvents = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static readonly List<Animator> animators = new List<Animator>();
        internal static readonly List<Action> nextFrame = new List<Action>();

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        public static void RunFrame()
        {
            // Time advances by the fixed FrameStep on every frame, however much real time has
            // passed. In Unity, the frame time is the real time elapsed since the last frame.
            Time.Advance(FrameStep);
            Input.NextFrame();
            foreach (Action a in nextFrame.ToArray()) { nextFrame.Remove(a); Guard(a); }
            SceneManager.Tick();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour mb in all)
                if (mb.isOn && !mb.started && !mb.destroyed)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, null);
                }
            // FixedUpdate runs exactly once per frame while time is not paused. Unity runs it zero
            // or more times a frame, in steps of Time.fixedDeltaTime.
            if (Time.timeScale > 0f) Each(all, "FixedUpdate");
            Each(all, "Update");
            foreach (Invocation i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.due || !invokes.Contains(i)) continue;
                if (i.rate > 0f) i.due += i.rate; else invokes.Remove(i);
                CallByName(i.owner, i.method, null, false);
            }
            StepCoroutines(false);
            Each(all, "LateUpdate");
            // Animators are stepped after LateUpdate here, whereas Unity evaluates animation
            // between Update and LateUpdate.
            foreach (Animator a in animators.ToArray()) a.Tick();
            StepCoroutines(true);
            foreach (var d in destroyQueue.ToArray())
                if (d.at <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.obj); }
        }

        // The app quits: OnApplicationQuit to the live objects.
        internal static void Quitting()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.isOn && !mb.destroyed) Call(mb, "OnApplicationQuit");
        }

        static void Each(MonoBehaviour[] all, string method)
        {
            foreach (MonoBehaviour mb in all) if (mb.isOn && mb.started && !mb.destroyed) Call(mb, method);
        }

        static void Guard(Action a)
        {
            try { a(); } catch (Exception e) { Debug.LogException(e); }
        }

        // ---- reflection on magic and named methods, private ones included ----
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static MethodInfo[] Methods(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo[] found)) return found;
            List<MethodInfo> list = new List<MethodInfo>();
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1 && !list.Any(x => x.GetBaseDefinition() == m.GetBaseDefinition())) list.Add(m);
            return methods[(type, name)] = list.ToArray();
        }

        internal static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = Methods(mb.GetType(), name).FirstOrDefault(x => x.GetParameters().Length == 0);
            return m == null ? null : Invoke(mb, m, null);
        }

        static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        // Calls a method by name with an optional argument; returns whether one was found (or its result when asked).
        internal static bool CallByName(MonoBehaviour mb, string name, object value, bool withArgument)
        {
            MethodInfo m = Find(mb, name, value, withArgument);
            if (m == null) return false;
            Type p = m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
            if (value is string text && p != null && p.IsPrimitive) value = Convert.ChangeType(text, p, System.Globalization.CultureInfo.InvariantCulture); // a number given as text
            Invoke(mb, m, p != null ? new[] { value } : null);
            return true;
        }
        internal static object CallByName(MonoBehaviour mb, string name, object value, bool withArgument, bool result)
        {
            MethodInfo m = Find(mb, name, value, true);
            return m == null ? null : Invoke(mb, m, m.GetParameters().Length == 1 ? new[] { value } : null);
        }
        static MethodInfo Find(MonoBehaviour mb, string name, object value, bool withArgument)
        {
            MethodInfo[] ms = Methods(mb.GetType(), name);
            if (withArgument && value != null)
                return ms.FirstOrDefault(x => x.GetParameters().Length == 1 && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                    ?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && value is string && x.GetParameters()[0].ParameterType.IsPrimitive)
                    ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
            return ms.FirstOrDefault(x => x.GetParameters().Length == 0)
                ?? (withArgument ? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && !x.GetParameters()[0].ParameterType.IsValueType) : null);
        }

        // ---- life cycle ----
        internal static Component Create(Type type, GameObject go)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = go;
            go.comps.Add(c);
            return c;
        }

        internal static void Refresh(GameObject go)
        {
            if (go.asset || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.comps.ToArray()) if (c is MonoBehaviour mb) Refresh(mb, active);
            foreach (Transform t in go.transform.children.ToArray()) Refresh(t.gameObject);
        }

        internal static void Refresh(MonoBehaviour mb, bool active)
        {
            if (mb.destroyed || mb.go.asset) return;
            if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            bool on = active && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy;
            if (on && !mb.isOn) { mb.isOn = true; Call(mb, "OnEnable"); }
            else if (!on && mb.isOn)
            {
                mb.isOn = false;
                Call(mb, "OnDisable");
                if (!mb.go.activeInHierarchy) mb.StopAllCoroutines();
            }
        }

        internal static void DestroyNow(Object obj, bool allowDestroyingAssets = false)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.asset && !allowDestroyingAssets) return;
                GameObject[] tree = go.Tree(true).ToArray();
                foreach (GameObject g in tree)
                    foreach (Component c in g.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
                foreach (GameObject g in tree)
                    foreach (Component c in g.comps.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                go.transform.Detach();
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                    foreach (Component c in g.comps) Forget(c);
                }
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Can't destroy Transform component of '" + c.name + "'."); return; }
                if (c.go != null && c.go.asset && !allowDestroyingAssets) return;
                if (c is MonoBehaviour mb)
                {
                    if (mb.isOn) { mb.isOn = false; Call(mb, "OnDisable"); }
                    if (mb.awoken) Call(mb, "OnDestroy");
                }
                c.go?.comps.Remove(c);
                Forget(c);
            }
            else obj.destroyed = true;
        }

        static void Forget(Component c)
        {
            c.destroyed = true;
            if (c is MonoBehaviour mb)
            {
                behaviours.Remove(mb);
                invokes.RemoveAll(i => i.owner == mb);
                foreach (Coroutine co in coroutines.ToArray()) if (co.owner == mb) co.Stop();
            }
            if (c is Animator a) animators.Remove(a);
        }

        // ---- finding ----
        internal static IEnumerable<Object> FindAll(Type type)
        {
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (Component c in g.comps.ToArray()) if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            }
        }

        internal static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject g in objects.ToArray())
            {
                if (g.destroyed || !g.activeInHierarchy || g._name != parts[parts.Length - 1]) continue;
                Transform t = g.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.gameObject._name == parts[i]; }
                if (ok && (!path.StartsWith("/") || t.parent == null)) return g;
            }
            return null;
        }

        // ---- coroutines ----
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            Coroutine c = new Coroutine { owner = owner, routine = routine, top = routine, methodName = methodName };
            if (owner.destroyed || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                c.done = true;
                return c;
            }
            coroutines.Add(c);
            Step(c);
            return c;
        }

        static void Step(Coroutine c)
        {
            c.frame = Time.frameCount;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { c.done = true; coroutines.Remove(c); return; }
            object y = c.routine.Current;
            c.wait = y;
            if (y is WaitForSeconds w) c.until = Time.time + w.seconds;
            else if (y is IEnumerator e && !(y is CustomYieldInstruction)) c.wait = StartCoroutine(c.owner, e, null);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            if (c.wait is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame || c.frame == Time.frameCount) return false;
            switch (c.wait)
            {
                case WaitForSeconds _: return Time.time >= c.until;
                case Coroutine n: return n.done;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation a: return a.isDone;
                default: return true;
            }
        }

        static void StepCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.done) { coroutines.Remove(c); continue; }
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.Stop(); continue; }
                bool ready;
                try { ready = Ready(c, endOfFrame); } catch (Exception e) { Debug.LogException(e); c.Stop(); continue; }
                if (ready) Step(c);
            }
        }
    }

    public class YieldInstruction { }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine, top;
        internal string methodName;
        internal object wait;
        internal float until;
        internal int frame;
        internal bool done;
        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
            if (wait is Coroutine n && !n.done) n.Stop();
        }
    }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    /// <summary>
    /// Ready has no case for this type, so a coroutine that yields it resumes at the next frame's
    /// coroutine step after Update. In Unity it resumes after the next FixedUpdate.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }
    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return !predicate(); } }
    }
    public sealed class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting { get { return predicate(); } }
    }
}
