// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Rendering, animation, audio, cameras and immediate GUI: they keep what is set and draw or play
// nothing (physics is in Physics.cs).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Shader : Object { }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Material : Object
    {
        readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

        Material() { } // a loaded material asset: blank
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader;
            name = source.name;
            m_values = new Dictionary<string, object>(source.m_values);
        }

        public Shader shader { get; set; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }

        T Get<T>(string key, T fallback) { return m_values.TryGetValue(key, out object v) ? (T)v : fallback; }

        public void SetColor(string name, Color value) { m_values[name] = value; }
        public Color GetColor(string name) { return Get(name, Color.white); }
        public void SetTexture(string name, Texture value) { m_values[name] = value; }
        public Texture GetTexture(string name) { return Get<Texture>(name, null); }
        public void SetFloat(string name, float value) { m_values[name] = value; }
        public float GetFloat(string name) { return Get(name, 0f); }
        public void SetTextureOffset(string name, Vector2 value) { m_values[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) { return Get(name + "_ST.offset", Vector2.zero); }
        public void SetTextureScale(string name, Vector2 value) { m_values[name + "_ST.scale"] = value; }
        public Vector2 GetTextureScale(string name) { return Get(name + "_ST.scale", Vector2.one); }
    }

    public class Renderer : Component
    {
        Material[] m_shared = new Material[0];
        Material[] m_own;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// Always false in this stub, unlike Unity, where it is true while any camera renders the
        /// object, so code that waits for the renderer to become visible never sees it.
        /// </summary>
        public bool isVisible { get { return false; } }

        public Material[] sharedMaterials { get { return (Material[])m_shared.Clone(); } set { m_shared = value ?? new Material[0]; m_own = null; } }

        // The renderer's own copies, made on first use, as Unity does.
        public Material[] materials
        {
            get
            {
                if (m_own == null)
                {
                    m_own = new Material[m_shared.Length];
                    for (int i = 0; i < m_shared.Length; i++)
                    {
                        m_own[i] = m_shared[i] != null ? new Material(m_shared[i]) : null;
                    }
                }
                return (Material[])m_own.Clone();
            }
            set { m_shared = value ?? new Material[0]; m_own = m_shared; }
        }
        public Material material
        {
            get
            {
                Material[] all = materials;
                if (all.Length == 0)
                {
                    m_own = m_shared = new[] { new Material((Shader)null) };
                    all = m_own;
                }
                return all[0];
            }
            set { materials = new[] { value }; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer
    {
        public bool updateWhenOffscreen { get; set; }
    }

    public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
        public Color backgroundColor { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }

        // Projection over the whole screen, from the camera's transform: x and y in pixels, z the
        // depth along the view. Perspective, or orthographic (orthographicSize world units over
        // half the screen's height).
        float aspect { get { return (float)Screen.width / Screen.height; } }
        float tanHalfFov { get { return (float)System.Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad); } }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float halfH = orthographic ? orthographicSize : local.z * tanHalfFov;
            if (halfH == 0f)
            {
                return new Vector3(0f, 0f, local.z);
            }
            float nx = local.x / (halfH * aspect);
            float ny = local.y / halfH;
            return new Vector3((nx * 0.5f + 0.5f) * Screen.width, (ny * 0.5f + 0.5f) * Screen.height, local.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float halfH = orthographic ? orthographicSize : position.z * tanHalfFov;
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            return transform.position + transform.rotation * new Vector3(nx * halfH * aspect, ny * halfH, position.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            if (orthographic)
            {
                return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0f), transform.rotation * Vector3.forward);
            }
            return new Ray(transform.position, transform.rotation * new Vector3(nx * tanHalfFov * aspect, ny * tanHalfFov, 1f));
        }

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (Object o in EngineLoop.FindAll(typeof(Camera)))
                {
                    Camera c = (Camera)o;
                    if (c.enabled && c.gameObject.tag == "MainCamera")
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Copies only the field of view, clip planes, clear flags, background color and the
        /// transform. Unity's CopyFrom copies every camera setting and the layer too, so here
        /// orthographic and orthographicSize keep this camera's own values.
        /// </summary>
        public void CopyFrom(Camera other)
        {
            fieldOfView = other.fieldOfView;
            nearClipPlane = other.nearClipPlane;
            farClipPlane = other.farClipPlane;
            clearFlags = other.clearFlags;
            backgroundColor = other.backgroundColor;
            transform.position = other.transform.position;
            transform.rotation = other.transform.rotation;
        }
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float shadowStrength { get; set; } = 1f;
    }

    public class Projector : Behaviour
    {
        public float orthographicSize { get; set; } = 10f;
    }

    public static class RenderSettings
    {
        public static Color ambientSkyColor { get; set; }
        public static Color ambientEquatorColor { get; set; }
        public static Color ambientGroundColor { get; set; }
    }

    public static class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(GUIStyle other) { fontSize = other.fontSize; }
        public int fontSize { get; set; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button { get; set; } = new GUIStyle();
    }

    // Immediate-mode GUI: nothing is drawn and no button is ever pressed.
    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public static class GUILayout
    {
        public static void Label(string text) { }
    }

    public class AudioClip : Object { }

    // Plays nothing: clips have no length here, so only a looping source counts as playing
    // between Play and Stop.
    public class AudioSource : Behaviour
    {
        bool m_started;

        public float volume { get; set; } = 1f;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying { get { return m_started && loop && clip != null; } }

        public void Play() { m_started = true; }
        /// <summary>
        /// The delay is ignored and the source counts as started at once, unlike Unity, which
        /// starts the clip after delay seconds.
        /// </summary>
        public void PlayDelayed(float delay) { m_started = true; }
        public void Stop() { m_started = false; }
    }

    // ---- animation ----

    public sealed class AnimationEvent
    {
        public string functionName { get; set; }
        public float time { get; set; }
    }

    public class AnimationClip : Object
    {
        readonly List<AnimationEvent> m_events = new List<AnimationEvent>();

        public float length { get; set; }
        public void AddEvent(AnimationEvent evt) { m_events.Add(evt); }
        public AnimationEvent[] events { get { return m_events.ToArray(); } }
        public void SampleAnimation(GameObject go, float time) { }
    }

    public class AnimationState
    {
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public bool enabled { get; set; }
        public float time { get; set; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    // Keeps its clips and what it was told to play; no clip ever plays.
    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> m_states = new Dictionary<string, AnimationState>();

        public AnimationClip clip { get; set; }
        public bool playAutomatically { get; set; } = true;
        public bool isPlaying { get { return false; } }

        public AnimationState this[string name] { get { return m_states.TryGetValue(name, out AnimationState s) ? s : null; } }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_states[newName] = new AnimationState { clip = clip, name = newName };
        }
        public AnimationClip GetClip(string name) { return this[name]?.clip; }
        public bool Play() { return clip != null; }
        public bool Play(string animation) { return m_states.ContainsKey(animation); }
        public void Stop() { }
        public void Rewind() { }
        public void Rewind(string name) { }
        public bool IsPlaying(string name) { return false; }
        public void Sample() { }
    }

    // A controller in plain data (the game's controllers are art the project lacks), read from a
    // text file named PATH.controller where the game loads PATH. One line each, # a comment:
    //   state PATH [LENGTH]     a state by its full path, its clip LENGTH seconds long (default 1);
    //                           the first state is the one a new animator starts in
    //   behaviour MACHINE CLASS the game's StateMachineBehaviour CLASS on the sub-state machine
    //                           MACHINE: every state under it runs it
    //   FROM > TO [COND...]     a transition, FROM * from any state; COND: P (bool true or trigger
    //                           set), !P (false), P=N, P!=N, P>N, P<N (int or float), end (the
    //                           state's clip has played). With no COND it waits for the end.
    public class RuntimeAnimatorController : Object
    {
        internal sealed class Transition
        {
            internal string from, to;
            internal string[] conditions;
        }

        internal readonly List<string> states = new List<string>();
        internal readonly Dictionary<string, float> lengths = new Dictionary<string, float>();
        internal readonly List<KeyValuePair<string, Type>> behaviours = new List<KeyValuePair<string, Type>>();
        internal readonly List<Transition> transitions = new List<Transition>();

        /// <summary>
        /// Always empty in this stub, since the text controllers hold no clips; Unity lists the
        /// clips that the controller's states use.
        /// </summary>
        public virtual AnimationClip[] animationClips { get { return new AnimationClip[0]; } }
        internal virtual RuntimeAnimatorController data { get { return this; } }

        internal static RuntimeAnimatorController Parse(string name, string text)
        {
            RuntimeAnimatorController c = new RuntimeAnimatorController { name = name };
            foreach (string raw in text.Split('\n'))
            {
                string[] w = raw.Split('#')[0].Split(new[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length < 2)
                {
                    continue;
                }
                if (w[0] == "state")
                {
                    c.states.Add(w[1]);
                    c.lengths[w[1]] = w.Length > 2 ? float.Parse(w[2], System.Globalization.CultureInfo.InvariantCulture) : 1f;
                }
                else if (w[0] == "behaviour")
                {
                    c.behaviours.Add(new KeyValuePair<string, Type>(w[1], FindType(w[2])));
                }
                else if (w.Length > 2 && w[1] == ">")
                {
                    c.transitions.Add(new Transition { from = w[0], to = w[2], conditions = w[3..] });
                }
            }
            return c;
        }

        static Type FindType(string name)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = a.GetType(name);
                if (t != null && typeof(StateMachineBehaviour).IsAssignableFrom(t))
                {
                    return t;
                }
            }
            throw new TypeLoadException("no StateMachineBehaviour " + name);
        }
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        readonly Dictionary<string, AnimationClip> m_overrides = new Dictionary<string, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public override AnimationClip[] animationClips
        {
            get { return runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0]; }
        }
        /// <summary>
        /// A name that was never overridden gives null in this stub, unlike Unity, which then
        /// returns the controller's own clip of that name.
        /// </summary>
        public AnimationClip this[string name]
        {
            get { return m_overrides.TryGetValue(name, out AnimationClip c) ? c : null; }
            set { m_overrides[name] = value; }
        }
        internal override RuntimeAnimatorController data { get { return runtimeAnimatorController?.data; } }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash { get; internal set; }
        public float length { get; internal set; }
        public float normalizedTime { get; internal set; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip { get; internal set; }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMove(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateMachineEnter(Animator animator, int stateMachinePathHash) { }
        public virtual void OnStateMachineExit(Animator animator, int stateMachinePathHash) { }
    }

    // Runs its controller's states as the engine would, with blank clips: each frame after the
    // scripts' Update it takes the first transition whose conditions hold (a trigger it uses is
    // spent) or the state Play named, calling the behaviours' OnStateMachineExit/OnStateExit and
    // OnStateEnter/OnStateMachineEnter, then OnStateUpdate. Nothing moves: no root motion.
    public class Animator : Behaviour
    {
        static readonly List<Animator> s_live = new List<Animator>();

        readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
        readonly HashSet<int> m_triggers = new HashSet<int>();
        readonly List<KeyValuePair<string, StateMachineBehaviour>> m_behaviours = new List<KeyValuePair<string, StateMachineBehaviour>>();
        RuntimeAnimatorController m_controller;
        string m_state, m_play;
        float m_time;

        public Vector3 rootPosition { get; set; }
        public Quaternion rootRotation { get; set; } = Quaternion.identity;
        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_controller; }
            set
            {
                // new behaviours for a new controller, from its first state
                m_controller = value;
                m_behaviours.Clear();
                m_state = null;
                RuntimeAnimatorController data = value != null ? value.data : null;
                if (data == null)
                {
                    return;
                }
                foreach (KeyValuePair<string, Type> b in data.behaviours)
                {
                    StateMachineBehaviour smb = (StateMachineBehaviour)Activator.CreateInstance(b.Value, true);
                    EngineLoop.CallMessage(smb, "Awake");
                    m_behaviours.Add(new KeyValuePair<string, StateMachineBehaviour>(b.Key, smb));
                }
                if (!s_live.Contains(this))
                {
                    s_live.Add(this);
                }
            }
        }

        // A stable hash of the name (FNV-1a).
        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name)
                {
                    h = (h ^ c) * 16777619;
                }
                return (int)h;
            }
        }

        public void Play(string stateName) { m_play = stateName; }
        /// <summary>
        /// The layer argument is ignored, because controllers here have only one layer.
        /// </summary>
        public void Play(string stateName, int layer) { m_play = stateName; }
        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex) { return default(AnimatorStateInfo); }
        /// <summary>
        /// Always empty in this stub, unlike Unity, which returns the clips the current state is
        /// playing.
        /// </summary>
        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) { return new AnimatorClipInfo[0]; }
        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            List<T> found = new List<T>();
            foreach (KeyValuePair<string, StateMachineBehaviour> b in m_behaviours)
            {
                if (b.Value is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>Runs every live animator's frame; the engine loop calls it after Update.</summary>
        internal static void UpdateAll(float deltaTime)
        {
            s_live.RemoveAll(a => !a);
            foreach (Animator a in s_live.ToArray())
            {
                try
                {
                    if (a && a.isActiveAndEnabled)
                    {
                        a.Step(deltaTime);
                    }
                }
                catch (Exception ex)
                {
                    Debug.Exception(ex);
                }
            }
        }

        void Step(float deltaTime)
        {
            RuntimeAnimatorController data = m_controller != null ? m_controller.data : null;
            if (data == null || data.states.Count == 0)
            {
                return;
            }
            // a state Play names that the controller lacks is let be, as the engine does
            string next = m_play != null && data.lengths.ContainsKey(m_play) ? m_play : null;
            m_play = null;
            if (m_state == null && next == null)
            {
                next = data.states[0];
            }
            else if (next == null)
            {
                foreach (RuntimeAnimatorController.Transition t in data.transitions)
                {
                    if ((t.from == m_state || (t.from == "*" && t.to != m_state)) && Holds(t, data))
                    {
                        foreach (string c in t.conditions)
                        {
                            m_triggers.Remove(StringToHash(c));
                        }
                        next = t.to;
                        break;
                    }
                }
            }
            if (next != null)
            {
                Change(next, data);
            }
            m_time += deltaTime;
            AnimatorStateInfo info = Info(m_state, data);
            foreach (KeyValuePair<string, StateMachineBehaviour> b in Under(m_state))
            {
                b.Value.OnStateUpdate(this, info, 0);
            }
        }

        bool Holds(RuntimeAnimatorController.Transition t, RuntimeAnimatorController data)
        {
            bool ended = m_time >= data.lengths[m_state];
            if (t.conditions.Length == 0)
            {
                return ended;
            }
            foreach (string c in t.conditions)
            {
                int op = c.IndexOfAny(new[] { '=', '>', '<' });
                bool ok;
                if (c == "end")
                {
                    ok = ended;
                }
                else if (op < 0)
                {
                    ok = c[0] == '!' ? !Get<bool>(c.Substring(1)) : m_triggers.Contains(StringToHash(c)) || Get<bool>(c);
                }
                else
                {
                    bool not = c[op - 1] == '!';
                    m_params.TryGetValue(StringToHash(c.Substring(0, not ? op - 1 : op)), out object v);
                    float have = v == null ? 0f : Convert.ToSingle(v);
                    float want = float.Parse(c.Substring(op + 1), System.Globalization.CultureInfo.InvariantCulture);
                    ok = c[op] == '>' ? have > want : c[op] == '<' ? have < want : (have == want) != not;
                }
                if (!ok)
                {
                    return false;
                }
            }
            return true;
        }

        void Change(string next, RuntimeAnimatorController data)
        {
            string old = m_state;
            if (old != null)
            {
                AnimatorStateInfo info = Info(old, data);
                foreach (KeyValuePair<string, StateMachineBehaviour> b in Under(old))
                {
                    b.Value.OnStateExit(this, info, 0);
                }
                foreach (string machine in Machines(old, next))
                {
                    foreach (KeyValuePair<string, StateMachineBehaviour> b in Under(machine + "."))
                    {
                        b.Value.OnStateMachineExit(this, StringToHash(machine));
                    }
                }
            }
            m_state = next;
            m_time = 0f;
            List<string> entered = Machines(next, old);
            entered.Reverse();
            foreach (string machine in entered)
            {
                foreach (KeyValuePair<string, StateMachineBehaviour> b in Under(machine + "."))
                {
                    b.Value.OnStateMachineEnter(this, StringToHash(machine));
                }
            }
            AnimatorStateInfo nextInfo = Info(next, data);
            foreach (KeyValuePair<string, StateMachineBehaviour> b in Under(next))
            {
                b.Value.OnStateEnter(this, nextInfo, 0);
            }
        }

        // The sub-state machines holding the state and not the other one, innermost first.
        static List<string> Machines(string state, string other)
        {
            List<string> machines = new List<string>();
            for (int dot = state.LastIndexOf('.'); dot > 0; dot = state.LastIndexOf('.', dot - 1))
            {
                string machine = state.Substring(0, dot);
                if (other != null && other.StartsWith(machine + "."))
                {
                    break;
                }
                machines.Add(machine);
            }
            return machines;
        }

        // The behaviours on the machines that hold the path.
        IEnumerable<KeyValuePair<string, StateMachineBehaviour>> Under(string path)
        {
            foreach (KeyValuePair<string, StateMachineBehaviour> b in m_behaviours.ToArray())
            {
                if (path.StartsWith(b.Key + "."))
                {
                    yield return b;
                }
            }
        }

        AnimatorStateInfo Info(string state, RuntimeAnimatorController data)
        {
            float length = data.lengths[state];
            return new AnimatorStateInfo { fullPathHash = StringToHash(state), length = length, normalizedTime = length > 0f ? m_time / length : 1f };
        }

        T Get<T>(string name) { return m_params.TryGetValue(StringToHash(name), out object v) && v is T t ? t : default(T); }

        public void SetBool(string name, bool value) { m_params[StringToHash(name)] = value; }
        public bool GetBool(string name) { return Get<bool>(name); }
        public void SetInteger(string name, int value) { m_params[StringToHash(name)] = value; }
        public int GetInteger(string name) { return Get<int>(name); }
        public void SetFloat(string name, float value) { m_params[StringToHash(name)] = value; }
        public float GetFloat(string name) { return Get<float>(name); }
        public void SetTrigger(string name) { m_triggers.Add(StringToHash(name)); }
        public void ResetTrigger(string name) { m_triggers.Remove(StringToHash(name)); }
        public void SetLookAtPosition(Vector3 lookAtPosition) { }
        public void SetLookAtWeight(float weight) { }
        public void Rebind() { m_params.Clear(); m_triggers.Clear(); }
    }
}
