// A stand-in for the Unity engine: Animator with parameters and a current state, and StateMachineBehaviour.
// A played state runs for one frame (played again without a time, the current state goes on), then reports itself
// finished (normalizedTime 1), calls OnStateExit on the behaviours and sends the animation events the host registered
// for its end (Engine.AddAnimationEvent; those for its start on its first frame); a frame later the Animator is back in
// its unnamed default state.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true); o._name = type.Name; return o; }
        public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }


    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }
    public class AnimatorControllerParameter
    {
        public string name { get; set; }
        public AnimatorControllerParameterType type { get; set; }
    }

    public struct AnimatorStateInfo
    {
        internal string name;
        public int shortNameHash { get { return Animator.StringToHash(name ?? ""); } }
        public float normalizedTime { get; internal set; }
        /// <summary>
        /// This is always 1 here. In Unity it is the playback speed of the current state.
        /// </summary>
        public float speed { get { return 1f; } }
        public bool IsName(string n) { return n == name || n == "Base Layer." + name; }
    }


    public class Animator : Behaviour
    {
        static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        [NonSerialized] readonly Dictionary<string, (AnimatorControllerParameterType type, object value)> values = new Dictionary<string, (AnimatorControllerParameterType, object)>();
        [NonSerialized] readonly List<StateMachineBehaviour> behaviours = new List<StateMachineBehaviour>();
        [NonSerialized] string state = "";
        [NonSerialized] int stage = 3, playedFrame; // 0 playing, 1 finished, 2 back in the default state
        internal string defaultState; // the controller's default state (Engine.SetDefaultState), played when the Animator comes on
        [NonSerialized] bool on, startSent;

        public float speed { get; set; } = 1f;

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name ?? "") h = (h ^ c) * 16777619;
            int hash = (int)h;
            lock (names) names[hash] = name;
            return hash;
        }
        static string NameOf(int hash) { lock (names) return names.TryGetValue(hash, out string n) ? n : hash.ToString(); }

        void Set(string name, AnimatorControllerParameterType type, object value) { values[name] = (type, value); }
        T Get<T>(string name) { return values.TryGetValue(name, out var v) && v.value is T t ? t : default; }
        public void SetBool(string name, bool value) { Set(name, AnimatorControllerParameterType.Bool, value); }
        public void SetBool(int id, bool value) { SetBool(NameOf(id), value); }
        public bool GetBool(string name) { return Get<bool>(name); }
        public bool GetBool(int id) { return GetBool(NameOf(id)); }
        public void SetFloat(string name, float value) { Set(name, AnimatorControllerParameterType.Float, value); }
        public void SetFloat(int id, float value) { SetFloat(NameOf(id), value); }
        /// <summary>
        /// The damping arguments are ignored and the value is set at once. Unity instead moves the
        /// parameter toward the value over dampTime.
        /// </summary>
        public void SetFloat(string name, float value, float dampTime, float deltaTime) { SetFloat(name, value); }
        public float GetFloat(string name) { return Get<float>(name); }
        public float GetFloat(int id) { return GetFloat(NameOf(id)); }
        public void SetInteger(string name, int value) { Set(name, AnimatorControllerParameterType.Int, value); }
        public void SetInteger(int id, int value) { SetInteger(NameOf(id), value); }
        public void SetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, true); }
        public void SetTrigger(int id) { SetTrigger(NameOf(id)); }
        public void ResetTrigger(string name) { Set(name, AnimatorControllerParameterType.Trigger, false); }
        public void ResetTrigger(int id) { ResetTrigger(NameOf(id)); }
        public AnimatorControllerParameter[] parameters
        {
            get { return values.Select(p => new AnimatorControllerParameter { name = p.Key, type = p.Value.type }).ToArray(); }
        }

        public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }
        public void Play(string stateName, int layer) { Play(stateName, layer, float.NegativeInfinity); }
        /// <summary>
        /// Here normalizedTime only decides whether a state that is already playing goes on. Every
        /// played state starts from 0 in this stub, where Unity starts it at the given normalized
        /// time.
        /// </summary>
        public void Play(string stateName, int layer, float normalizedTime)
        {
            if (float.IsNegativeInfinity(normalizedTime) && state == stateName && stage < 2) return; // the current state goes on
            if (stage == 0) Exit();
            state = stateName ?? "";
            stage = 0;
            startSent = false;
            playedFrame = Time.frameCount;
            foreach (StateMachineBehaviour b in behaviours.ToArray()) b.OnStateEnter(this, Info(0f), 0);
        }
        public void Play(int stateNameHash) { Play(NameOf(stateNameHash)); }
        public void Play(int stateNameHash, int layer) { Play(NameOf(stateNameHash)); }
        public void Play(int stateNameHash, int layer, float normalizedTime) { Play(NameOf(stateNameHash)); }
        /// <summary>
        /// There is no blending. A cross-fade plays the state at once and ignores
        /// transitionDuration, layer and normalizedTime, while Unity blends into the state over the
        /// transition.
        /// </summary>
        public void CrossFade(string stateName, float transitionDuration) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer) { Play(stateName); }
        public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) { Play(stateName); }
        public void CrossFade(int stateNameHash, float transitionDuration) { Play(stateNameHash); }
        public void CrossFade(int stateNameHash, float transitionDuration, int layer) { Play(stateNameHash); }
        /// <summary>
        /// This is always true here. Unity answers whether the layer has a state with that hash.
        /// </summary>
        public bool HasState(int layerIndex, int stateID) { return true; }

        AnimatorStateInfo Info(float t) { return new AnimatorStateInfo { name = state, normalizedTime = t }; }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return Info(stage == 0 ? 0f : 1f); }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            // Unity returns null when the controller has no behaviour of that type. This stub
            // instead creates one, adds it and returns it, so the result is never null.
            T b = behaviours.OfType<T>().FirstOrDefault();
            if (b == null) behaviours.Add(b = ScriptableObject.CreateInstance<T>());
            return b;
        }

        void Exit()
        {
            stage = 1;
            foreach (StateMachineBehaviour b in behaviours.ToArray()) b.OnStateExit(this, Info(1f), 0);
        }

        // Called once a frame by the frame loop.
        internal void Tick()
        {
            if (destroyed) return;
            if (!isActiveAndEnabled) { on = false; return; }
            if (!on) { on = true; if (defaultState != null && stage != 0) Play(defaultState); } // unless the code asked for a state
            if (stage == 0 && !startSent) { startSent = true; Send(Engine.animationStartEvents, state); }
            if (playedFrame == Time.frameCount) return;
            if (stage == 1) { stage = 2; state = ""; return; }
            if (stage != 0) return;
            foreach (StateMachineBehaviour b in behaviours.ToArray()) b.OnStateUpdate(this, Info(1f), 0);
            string played = state;
            Exit();
            playedFrame = Time.frameCount;
            Send(Engine.animationEvents, played);
        }

        void Send(Dictionary<string, List<string>> events, string played)
        {
            if (events.TryGetValue(played, out List<string> methods))
                foreach (string m in methods) gameObject.SendMessage(m, SendMessageOptions.DontRequireReceiver);
        }
    }

    // The legacy Animation component: a played clip is over after one frame.
}
