// Stand-in for HOTween (namespaces Holoville.HOTween and Holoville.HOTween.Core), the tween engine plug-in.
// Only the members the game calls. A tween really moves its target's named fields or properties
// (float, Vector2, Vector3, Color, Quaternion by Quaternion or Euler angles) over game time: a hidden runner
// object, kept with DontDestroyOnLoad, advances every tween in its Update with Time.deltaTime
// (Time.unscaledDeltaTime for UpdateType.TimeScaleIndependentUpdate).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Holoville.HOTween.Core;

namespace Holoville.HOTween.Core
{
    public static class TweenDelegate
    {
        public delegate void TweenCallback();
    }
}

namespace Holoville.HOTween
{
    /// <summary>
    /// The real EaseType has many more curves (the Sine, Quad, Expo and Elastic families among
    /// others, EaseInQuad included), but this stub defines only these, so a curve not listed here
    /// will not compile against it.
    /// </summary>
    public enum EaseType { Linear, EaseOutQuad, EaseInOutQuad, EaseInCubic, EaseOutCubic, EaseInOutCubic, EaseInBack, EaseOutBack, EaseOutBounce }

    /// <summary>
    /// HOTween also has LoopType.Incremental, which adds each loop onto the end of the last one,
    /// and this stub leaves it out.
    /// </summary>
    public enum LoopType { Restart, Yoyo, YoyoInverse }

    /// <summary>
    /// HOTween's UpdateType also offers LateUpdate and FixedUpdate. Only these two exist here, and
    /// both are advanced from the runner's Update.
    /// </summary>
    public enum UpdateType { Update, TimeScaleIndependentUpdate }

    public static class HOTween
    {
        static readonly List<ABSTween> tweens = new List<ABSTween>();
        static HOTweenRunner runner;

        public static Tweener To(object target, float duration, string propName, object endValue)
        {
            return To(target, duration, new TweenParms().Prop(propName, endValue));
        }

        public static Tweener To(object target, float duration, TweenParms parms)
        {
            var tweener = new Tweener(target, duration, parms);
            Add(tweener);
            return tweener;
        }

        public static void Kill(Tweener tweener)
        {
            if (tweener != null) tweener.Kill();
        }

        internal static void Add(ABSTween tween)
        {
            if (runner == null)
            {
                var go = new GameObject("HOTween");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<HOTweenRunner>();
            }
            if (!tweens.Contains(tween)) tweens.Add(tween);
        }

        internal static void Remove(ABSTween tween)
        {
            tweens.Remove(tween);
        }

        internal static void Update(float deltaTime, float unscaledDeltaTime)
        {
            foreach (var tween in tweens.ToArray())
            {
                if (tween.killed) continue;
                try
                {
                    if (tween.Step(tween.timeScaleIndependent ? unscaledDeltaTime : deltaTime)) Remove(tween);
                }
                catch (Exception e)
                {
                    Remove(tween);
                    Debug.LogException(e);
                }
            }
        }

        internal static float Ease(EaseType ease, float t)
        {
            const float s = 1.70158f;
            switch (ease)
            {
                case EaseType.Linear: return t;
                case EaseType.EaseOutQuad: return 1 - (1 - t) * (1 - t);
                case EaseType.EaseInOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
                case EaseType.EaseInCubic: return t * t * t;
                case EaseType.EaseOutCubic: return 1 - (1 - t) * (1 - t) * (1 - t);
                case EaseType.EaseInOutCubic: return t < 0.5f ? 4 * t * t * t : 1 - 4 * (1 - t) * (1 - t) * (1 - t);
                case EaseType.EaseInBack: return t * t * ((s + 1) * t - s);
                case EaseType.EaseOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
                case EaseType.EaseOutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
            }
            return t;
        }

        // Position in 0..1 at a time inside the loops; done when a finite loop count is used up.
        internal static float Position(float time, float duration, int loops, LoopType loopType, EaseType ease, out bool done)
        {
            if (loops == 0) loops = 1;
            done = loops > 0 && time >= duration * loops;
            int loop;
            float t;
            if (done) { loop = loops - 1; t = 1; }
            else if (duration <= 0) { loop = 0; t = 1; }
            else { loop = (int)(time / duration); t = (time - loop * duration) / duration; }
            if (loopType == LoopType.Restart || loop % 2 == 0) return Ease(ease, t);
            return loopType == LoopType.Yoyo ? Ease(ease, 1 - t) : 1 - Ease(ease, t);
        }
    }

    class HOTweenRunner : MonoBehaviour
    {
        void Update()
        {
            HOTween.Update(Time.deltaTime, Time.unscaledDeltaTime);
        }
    }

    public abstract class ABSTween
    {
        internal bool killed;
        internal bool timeScaleIndependent;

        internal abstract bool Step(float deltaTime);

        public void Kill()
        {
            killed = true;
            HOTween.Remove(this);
        }
    }

    public class TweenParms
    {
        internal readonly List<PropParm> props = new List<PropParm>();
        internal EaseType ease = EaseType.EaseOutQuad;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType;
        internal UpdateType updateType;
        internal bool speedBased;
        internal string id;
        internal TweenDelegate.TweenCallback onStart, onUpdate, onComplete;

        public TweenParms Prop(string propName, object endValue) { return Prop(propName, endValue, false); }
        public TweenParms Prop(string propName, object endValue, bool isRelative) { props.Add(new PropParm { name = propName, value = endValue, relative = isRelative }); return this; }
        public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
        public TweenParms Delay(float delay) { this.delay = delay; return this; }
        public TweenParms Loops(int loops, LoopType loopType = LoopType.Restart) { this.loops = loops; this.loopType = loopType; return this; }
        public TweenParms UpdateType(UpdateType updateType) { this.updateType = updateType; return this; }
        public TweenParms SpeedBased() { speedBased = true; return this; }
        public TweenParms Id(string id) { this.id = id; return this; }
        public TweenParms OnStart(TweenDelegate.TweenCallback callback) { onStart = callback; return this; }
        public TweenParms OnUpdate(TweenDelegate.TweenCallback callback) { onUpdate = callback; return this; }
        public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
    }

    class PropParm
    {
        internal string name;
        internal object value;
        internal bool relative;
    }

    public class Tweener : ABSTween
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        readonly object target;
        readonly TweenParms parms;
        float duration;
        float elapsed;
        bool started, completed;
        readonly List<PropTween> props = new List<PropTween>();

        internal Tweener(object target, float duration, TweenParms parms)
        {
            this.target = target;
            this.duration = duration;
            this.parms = parms;
            timeScaleIndependent = parms.updateType == UpdateType.TimeScaleIndependentUpdate;
        }

        internal float FullDuration { get { return parms.delay + duration * Math.Max(parms.loops, 1); } }

        internal override bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            return GoTo(elapsed);
        }

        // Sets the target as it is at a time since the tween began; returns true when the tween is over.
        internal bool GoTo(float time)
        {
            if (killed || target == null || target is UnityEngine.Object o && o == null) return true;
            time -= parms.delay;
            if (time < 0) return false;
            if (!started)
            {
                started = true;
                Startup();
                if (parms.onStart != null) parms.onStart();
            }
            bool done;
            float position = HOTween.Position(time, duration, parms.loops, parms.loopType, parms.ease, out done);
            foreach (var prop in props) prop.Apply(target, position);
            if (parms.onUpdate != null) parms.onUpdate();
            if (done && !completed)
            {
                completed = true;
                if (parms.onComplete != null) parms.onComplete();
            }
            return done;
        }

        void Startup()
        {
            float distance = 0;
            foreach (var parm in parms.props)
            {
                var prop = PropTween.Create(target, parm);
                if (prop == null)
                {
                    Debug.LogWarning("HOTween: " + target.GetType().Name + " has no property or field " + parm.name + " of a tweenable type");
                    continue;
                }
                props.Add(prop);
                distance = Math.Max(distance, prop.Distance());
            }
            if (parms.speedBased) duration = duration > 0 ? distance / duration : 0;
        }

        sealed class PropTween
        {
            MemberInfo member;
            bool euler;
            object start, end;

            internal static PropTween Create(object target, PropParm parm)
            {
                for (var type = target.GetType(); type != null; type = type.BaseType)
                {
                    MemberInfo member = type.GetProperty(parm.name, Members);
                    if (member == null) member = type.GetField(parm.name, Members);
                    if (member == null) continue;
                    var tween = new PropTween { member = member };
                    var memberType = member is PropertyInfo p ? p.PropertyType : ((FieldInfo)member).FieldType;
                    object current = tween.Get(target);
                    object value = parm.value;
                    if (memberType == typeof(Quaternion))
                    {
                        tween.euler = true;
                        current = ((Quaternion)current).eulerAngles;
                        if (value is Quaternion q) value = q.eulerAngles;
                    }
                    else if (memberType == typeof(float) && value is IConvertible)
                        value = Convert.ToSingle(value);
                    if (value == null || current == null || value.GetType() != current.GetType() || Add(current, value) == null) return null;
                    tween.start = current;
                    tween.end = parm.relative ? Add(current, value) : value;
                    return tween;
                }
                return null;
            }

            static object Add(object a, object b)
            {
                switch (a)
                {
                    case float f: return f + (float)b;
                    case Vector2 v2: return v2 + (Vector2)b;
                    case Vector3 v3: return v3 + (Vector3)b;
                    case Color c: var d = (Color)b; return new Color(c.r + d.r, c.g + d.g, c.b + d.b, c.a + d.a);
                }
                return null;
            }

            static object Lerp(object a, object b, float t)
            {
                switch (a)
                {
                    case float f: return f + ((float)b - f) * t;
                    case Vector2 v2: return v2 + ((Vector2)b - v2) * t;
                    case Vector3 v3: return v3 + ((Vector3)b - v3) * t;
                    case Color c: var e = (Color)b; return new Color(c.r + (e.r - c.r) * t, c.g + (e.g - c.g) * t, c.b + (e.b - c.b) * t, c.a + (e.a - c.a) * t);
                }
                return null;
            }

            internal float Distance()
            {
                switch (start)
                {
                    case float f: return Math.Abs((float)end - f);
                    case Vector2 v2: return ((Vector2)end - v2).magnitude;
                    case Vector3 v3: return ((Vector3)end - v3).magnitude;
                }
                return 0;
            }

            object Get(object target)
            {
                return member is PropertyInfo p ? p.GetValue(target) : ((FieldInfo)member).GetValue(target);
            }

            internal void Apply(object target, float position)
            {
                object value = Lerp(start, end, position);
                if (euler) value = Quaternion.Euler((Vector3)value);
                if (member is PropertyInfo p) p.SetValue(target, value);
                else ((FieldInfo)member).SetValue(target, value);
            }
        }
    }

    public class Sequence : ABSTween
    {
        public int loops = 1;
        public LoopType loopType;
        readonly List<KeyValuePair<float, Tweener>> items = new List<KeyValuePair<float, Tweener>>();
        float duration, elapsed;

        public void Append(Tweener tweener)
        {
            HOTween.Remove(tweener);
            items.Add(new KeyValuePair<float, Tweener>(duration, tweener));
            duration += tweener.FullDuration;
        }

        public void Play()
        {
            HOTween.Add(this);
        }

        internal override bool Step(float deltaTime)
        {
            elapsed += deltaTime;
            bool done;
            float time = duration * HOTween.Position(elapsed, duration, loops, loopType, EaseType.Linear, out done);
            foreach (var item in items) item.Value.GoTo(Math.Min(Math.Max(time - item.Key, 0), item.Value.FullDuration));
            return done;
        }
    }

    public class TweenVar
    {
        readonly float startVal, endVal, duration;
        readonly EaseType easeType;

        public TweenVar(float startVal, float endVal, float duration, EaseType easeType)
        {
            this.startVal = startVal;
            this.endVal = endVal;
            this.duration = duration;
            this.easeType = easeType;
        }

        // The value at a time since the start, held at the end value after the duration.
        public float Update(float elapsed)
        {
            float t = duration > 0 ? Math.Min(Math.Max(elapsed / duration, 0), 1) : 1;
            return startVal + (endVal - startVal) * HOTween.Ease(easeType, t);
        }
    }
}
