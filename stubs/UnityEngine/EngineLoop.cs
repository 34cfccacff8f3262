// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// EngineLoop: the stand-in's own runner (not a Unity type). It keeps the live objects and runs the
// life cycle: Awake/OnEnable/Start/Update/LateUpdate/OnDisable/OnDestroy, coroutines, Invoke, messages
// by method name, Destroy at the end of the frame, scene loads and Resources placeholders.
// A player calls RunFrame() once per frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        // how deep a blank prefab's placeholders nest
        const int PlaceholderDepthMax = 6;

        static readonly List<GameObject> s_roots = new List<GameObject>();
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_invokes = new List<InvokeEntry>();
        static readonly List<Object> s_pendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_timedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> s_serialized = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<string, Type> s_types = new Dictionary<string, Type>();
        static string s_pendingScene;

        sealed class InvokeEntry
        {
            public MonoBehaviour owner;
            public string name;
            public float due;
            public float rate;
        }

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested { get; internal set; }

        /// <summary>The name of the scene loaded last.</summary>
        public static string sceneName { get; private set; } = "";

        /// <summary>True while a coroutine waits on a download.</summary>
        public static bool waitingOnDownload
        {
            get { return s_coroutines.Any(co => !co.m_done && co.m_wait == Coroutine.Wait.Other && co.m_waitOther.keepWaiting); }
        }

        /// <summary>The root objects of the live hierarchy.</summary>
        public static GameObject[] roots { get { return s_roots.ToArray(); } }

        // ---- frames ----

        /// <summary>Runs one frame: a pending scene load, Start, Update, Invoke, coroutines, animators, LateUpdate,
        /// end-of-frame coroutines, then the Destroy calls of the frame.</summary>
        public static void RunFrame()
        {
            Time.Advance();
            if (s_pendingScene != null)
            {
                ApplySceneLoad();
            }
            foreach (KeyValuePair<Object, float> d in s_timedDestroy.ToArray())
            {
                if (Time.time >= d.Value)
                {
                    s_timedDestroy.Remove(d);
                    s_pendingDestroy.Add(d.Key);
                }
            }
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed && !mb.m_started && mb.isActiveAndEnabled)
                {
                    mb.m_started = true;
                    if (CallMessage(mb, "Start") is IEnumerator routine)
                    {
                        StartCoroutine(mb, routine, "Start");
                    }
                }
            }
            // FixedUpdate runs exactly once per frame here, and before Update, with the frame's
            // own delta; Unity runs it on a fixed timestep, so a frame may hold none or several.
            CallEach("FixedUpdate");
            CallEach("Update");
            RunInvokes();
            ResumeCoroutines(false);
            Animator.UpdateAll(Time.deltaTime);
            CallEach("LateUpdate");
            ResumeCoroutines(true);
            FlushDestroys();
        }

        static void CallEach(string method)
        {
            foreach (MonoBehaviour mb in s_behaviours.ToArray())
            {
                if (!mb.m_destroyed && mb.m_started && mb.isActiveAndEnabled)
                {
                    CallMessage(mb, method);
                }
            }
        }

        // ---- messages by name ----

        static MethodInfo FindMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters)
                    {
                        if (found == null || m.GetParameters().Length == 0)
                        {
                            found = m;
                        }
                    }
                }
            }
            s_methods[(type, name)] = found;
            return found;
        }

        static object Call(MethodInfo m, object target, object arg)
        {
            try
            {
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length == 0)
                {
                    return m.Invoke(target, null);
                }
                Type pt = ps[0].ParameterType;
                if (arg is string text && pt != typeof(string) && pt != typeof(object))
                {
                    // a message sent with a text argument to a method taking a number or an enum
                    arg = pt.IsEnum ? Enum.Parse(pt, text) : Convert.ChangeType(text, pt, System.Globalization.CultureInfo.InvariantCulture);
                }
                return m.Invoke(target, new object[] { arg });
            }
            catch (TargetInvocationException ex)
            {
                Debug.Exception(ex.InnerException ?? ex);
            }
            catch (Exception ex) when (ex is ArgumentException || ex is FormatException || ex is InvalidCastException)
            {
                Debug.Exception(ex);
            }
            return null;
        }

        /// <summary>Calls the method of that name on the target, if it has one; returns what it returns.</summary>
        internal static object CallMessage(object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            return m == null ? null : Call(m, target, null);
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasArg, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour && !c.m_destroyed)
                {
                    MethodInfo m = FindMethod(c.GetType(), name);
                    if (m != null)
                    {
                        received = true;
                        Call(m, c, value);
                    }
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError(string.Format("SendMessage {0} has no receiver!", name));
            }
        }

        internal static void BroadcastMessage(GameObject go, string name, object value, bool hasArg)
        {
            if (!go.activeInHierarchy)
            {
                return;
            }
            SendMessage(go, name, value, hasArg, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                BroadcastMessage(child.gameObject, name, value, hasArg);
            }
        }

        // ---- components and activation ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == typeof(Transform))
            {
                return go.transform;
            }
            if (type.IsAbstract || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError(string.Format("AddComponent: {0} is not a component that can be added", type));
                return null;
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            c.m_go = go;
            go.m_components.Add(c);
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                s_behaviours.Add(mb);
            }
            // Only here do added components get anything in their fields: on a placeholder object,
            // empty serialized object fields are pointed at placeholder children. Unity's
            // AddComponent leaves every field at its default value.
            if (go.m_placeholder)
            {
                FillPlaceholder(c, go);
                if (c is Animation anim)
                {
                    // a blank prefab's Animation holds a blank clip of its name
                    anim.clip = new AnimationClip { name = go.name };
                    anim.AddClip(anim.clip, go.name);
                }
            }
            if (mb != null && go.activeInHierarchy)
            {
                Wake(mb);
            }
            return c;
        }

        static void Wake(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                CallMessage(mb, "Awake");
            }
            if (mb.m_enabled && !mb.m_live && !mb.m_destroyed && mb.m_go.activeInHierarchy)
            {
                mb.m_live = true;
                CallMessage(mb, "OnEnable");
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.m_live)
            {
                mb.m_live = false;
                CallMessage(mb, "OnDisable");
            }
        }

        internal static void ActiveChanged(GameObject go, bool becameActive)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.m_destroyed)
                {
                    if (becameActive)
                    {
                        if (go.activeInHierarchy)
                        {
                            Wake(mb);
                        }
                    }
                    else
                    {
                        Sleep(mb);
                        StopCoroutines(mb, co => true);
                    }
                }
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                if (child.gameObject.m_activeSelf)
                {
                    ActiveChanged(child.gameObject, becameActive);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour mb && mb.m_go != null && mb.m_go.activeInHierarchy && !mb.m_destroyed)
            {
                if (mb.m_enabled)
                {
                    Wake(mb);
                }
                else
                {
                    Sleep(mb);
                }
            }
        }

        // ---- the hierarchy ----

        internal static void AddRoot(GameObject go)
        {
            if (!s_roots.Contains(go))
            {
                s_roots.Add(go);
            }
        }

        internal static void RemoveRoot(GameObject go) { s_roots.Remove(go); }

        internal static void KeepOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go != null)
            {
                go.transform.root.gameObject.m_keep = true;
            }
        }

        /// <summary>An object by path from a root ("Root/Child/Leaf"), or by name anywhere when the
        /// path has no '/'.</summary>
        public static Transform FindPath(string path, bool includeInactive)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string p = path.TrimStart('/');
            int slash = p.IndexOf('/');
            foreach (GameObject root in s_roots.ToArray())
            {
                if (!includeInactive && !root.activeInHierarchy)
                {
                    continue;
                }
                if (slash < 0 && !path.StartsWith("/"))
                {
                    Transform t = FindByName(root.transform, p, includeInactive);
                    if (t != null)
                    {
                        return t;
                    }
                }
                else if (root.name == (slash < 0 ? p : p.Substring(0, slash)))
                {
                    Transform t = slash < 0 ? root.transform : root.transform.Find(p.Substring(slash + 1), false);
                    if (t != null && (includeInactive || t.gameObject.activeInHierarchy))
                    {
                        return t;
                    }
                }
            }
            return null;
        }

        static Transform FindByName(Transform t, string name, bool includeInactive)
        {
            if (!includeInactive && !t.gameObject.activeInHierarchy)
            {
                return null;
            }
            if (t.gameObject.name == name)
            {
                return t;
            }
            foreach (Transform c in t.m_children)
            {
                Transform found = FindByName(c, name, includeInactive);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject root in s_roots.ToArray())
            {
                if (root.activeInHierarchy)
                {
                    foreach (Component c in root.GetComponentsInChildren<Component>())
                    {
                        if (type.IsInstanceOfType(c))
                        {
                            list.Add(c);
                        }
                    }
                }
            }
            return list;
        }

        // ---- destroy ----

        internal static void Destroy(Object obj, float delay)
        {
            if ((object)obj == null || obj.m_destroyed)
            {
                return;
            }
            if (delay > 0f)
            {
                s_timedDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
            else if (!s_pendingDestroy.Contains(obj))
            {
                s_pendingDestroy.Add(obj);
            }
        }

        static void FlushDestroys()
        {
            while (s_pendingDestroy.Count > 0)
            {
                Object[] list = s_pendingDestroy.ToArray();
                s_pendingDestroy.Clear();
                foreach (Object o in list)
                {
                    DestroyNow(o);
                }
            }
            // the frame's destroyed behaviours leave the live list in one pass (a removal each
            // took seconds when a screen of many thousand placeholders went)
            s_behaviours.RemoveAll(mb => mb.m_destroyed);
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_destroyed)
            {
                return;
            }
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                {
                    ActiveChanged(go, false);
                }
                DestroyTree(go);
                Transform p = go.transform.m_parent;
                if (p != null)
                {
                    p.m_children.Remove(go.transform);
                }
                s_roots.Remove(go);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform of an object is not allowed; destroy the GameObject.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Sleep(mb);
                    DestroyBehaviour(mb);
                }
                c.m_destroyed = true;
                c.m_go?.m_components.Remove(c);
            }
            else
            {
                obj.m_destroyed = true;
            }
        }

        static void DestroyTree(GameObject go)
        {
            foreach (Component c in go.m_components.ToArray())
            {
                if (c is MonoBehaviour mb)
                {
                    DestroyBehaviour(mb);
                }
                c.m_destroyed = true;
            }
            foreach (Transform child in go.transform.m_children.ToArray())
            {
                DestroyTree(child.gameObject);
            }
            go.m_destroyed = true;
        }

        static void DestroyBehaviour(MonoBehaviour mb)
        {
            if (mb.m_awoken && !mb.m_destroyed)
            {
                CallMessage(mb, "OnDestroy");
            }
            StopCoroutines(mb, co => true);
            s_invokes.RemoveAll(e => e.owner == (object)mb);
            mb.m_destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!mb.m_go.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", mb.name));
                return null;
            }
            Coroutine co = new Coroutine(mb, routine, methodName);
            s_coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour mb, string methodName, object value, bool hasArg)
        {
            MethodInfo m = FindMethod(mb.GetType(), methodName);
            if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
            {
                Debug.LogError(string.Format("Coroutine '{0}' couldn't be started: {1} has no such coroutine method", methodName, mb.GetType().Name));
                return null;
            }
            if (!mb.m_go.activeInHierarchy)
            {
                Debug.LogError(string.Format("Coroutine couldn't be started because the game object '{0}' is inactive!", mb.name));
                return null;
            }
            return StartCoroutine(mb, (IEnumerator)Call(m, mb, value), methodName);
        }

        internal static void StopCoroutines(MonoBehaviour mb, Func<Coroutine, bool> which)
        {
            foreach (Coroutine co in s_coroutines)
            {
                if (co.m_owner == (object)mb && which(co))
                {
                    co.m_done = true;
                }
            }
        }

        static void Step(Coroutine co)
        {
            co.m_lastStepFrame = Time.frameCount;
            while (!co.m_done)
            {
                if (co.m_stack.Count == 0)
                {
                    co.m_done = true;
                    break;
                }
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.Exception(ex);
                    co.m_done = true;
                    break;
                }
                if (!moved)
                {
                    co.m_stack.Pop();
                    continue;
                }
                object y = top.Current;
                if (y is IEngineWait other)
                {
                    co.m_wait = Coroutine.Wait.Other;
                    co.m_waitOther = other;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    co.m_stack.Push(nested);
                    continue;
                }
                if (y is Coroutine routine)
                {
                    if (routine.m_done)
                    {
                        continue;
                    }
                    co.m_wait = Coroutine.Wait.Routine;
                    co.m_waitRoutine = routine;
                    return;
                }
                if (y is WaitForSeconds seconds)
                {
                    co.m_wait = Coroutine.Wait.Seconds;
                    co.m_resumeAt = Time.time + seconds.m_seconds;
                    return;
                }
                co.m_wait = y is WaitForEndOfFrame ? Coroutine.Wait.EndOfFrame : Coroutine.Wait.NextFrame;
                return;
            }
        }

        static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in s_coroutines.ToArray())
            {
                if (co.m_done || co.m_owner.m_destroyed)
                {
                    co.m_done = true;
                    continue;
                }
                bool go;
                if (endOfFrame)
                {
                    go = co.m_wait == Coroutine.Wait.EndOfFrame;
                }
                else if (co.m_lastStepFrame == Time.frameCount)
                {
                    go = false;
                }
                else
                {
                    switch (co.m_wait)
                    {
                        case Coroutine.Wait.NextFrame: go = true; break;
                        case Coroutine.Wait.Seconds: go = Time.time >= co.m_resumeAt; break;
                        case Coroutine.Wait.Routine: go = co.m_waitRoutine.m_done; break;
                        case Coroutine.Wait.Other: go = !co.m_waitOther.keepWaiting; break;
                        default: go = false; break;
                    }
                }
                if (go)
                {
                    Step(co);
                }
            }
            s_coroutines.RemoveAll(co => co.m_done);
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour mb, string name, float time, float rate)
        {
            s_invokes.Add(new InvokeEntry { owner = mb, name = name, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string name)
        {
            s_invokes.RemoveAll(e => e.owner == (object)mb && (name == null || e.name == name));
        }

        internal static bool IsInvoking(MonoBehaviour mb, string name)
        {
            return s_invokes.Any(e => e.owner == (object)mb && (name == null || e.name == name));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_invokes.ToArray())
            {
                if (!s_invokes.Contains(e) || Time.time < e.due)
                {
                    continue;
                }
                if (e.rate < 0f)
                {
                    s_invokes.Remove(e);
                }
                else
                {
                    e.due = Math.Max(e.due + e.rate, Time.time + 1e-4f);
                }
                if (e.owner.m_destroyed)
                {
                    continue;
                }
                MethodInfo m = FindMethod(e.owner.GetType(), e.name);
                if (m == null)
                {
                    Debug.LogError(string.Format("Trying to Invoke method: {0}.{1} couldn't be called.", e.owner.GetType().Name, e.name));
                    continue;
                }
                Call(m, e.owner, null);
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Transform parent)
        {
            if ((object)original == null || original.m_destroyed)
            {
                Debug.LogError("The Object you want to instantiate is null.");
                return null;
            }
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            if (source == null)
            {
                return original.Copy();
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = CloneTree(source, parent, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component c && !(c is Transform))
                {
                    CopyFields(c, (Component)pair.Value, map);
                }
            }
            if (copy.activeInHierarchy)
            {
                ActiveChanged(copy, true);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false);
            copy.m_activeSelf = source.m_activeSelf;
            copy.tag = source.tag;
            copy.layer = source.layer;
            copy.m_placeholder = source.m_placeholder;
            copy.m_placeholderDepth = source.m_placeholderDepth;
            copy.m_view = source.m_view;
            copy.m_fromView = source.m_fromView;
            copy.m_entryValues = source.m_entryValues;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            if (parent != null)
            {
                RemoveRoot(copy);
                t.m_parent = parent;
                parent.m_children.Add(t);
            }
            map[source] = copy;
            map[source.transform] = t;
            foreach (Component c in source.m_components)
            {
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.m_go = copy;
                copy.m_components.Add(cc);
                if (cc is MonoBehaviour mb)
                {
                    s_behaviours.Add(mb);
                }
                map[c] = cc;
            }
            foreach (Transform child in source.transform.m_children)
            {
                CloneTree(child.gameObject, t, map);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb)
            {
                ((Behaviour)to).m_enabled = fb.m_enabled;
            }
            bool engine = from.GetType().Assembly == typeof(EngineLoop).Assembly;
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || !(engine || IsSerialized(f)))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map, 0));
                }
            }
        }

        // A field's value in the copy: objects of the copied tree are their copies, and the
        // serializer's values (arrays, lists, [Serializable] classes, to its depth of 10) are the
        // copy's own.
        static object Remap(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                Type et = array.GetType().GetElementType();
                if (typeof(Object).IsAssignableFrom(et) || IsSerializableClass(et))
                {
                    for (int i = 0; i < copy.Length; i++)
                    {
                        copy.SetValue(Remap(copy.GetValue(i), map, depth), i);
                    }
                }
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map, depth));
                }
                return copy;
            }
            if (value != null && IsSerializableClass(value.GetType()))
            {
                if (depth >= 10)
                {
                    return null;
                }
                object copy = New(value.GetType());
                foreach (FieldInfo f in SerializedFields(value.GetType()))
                {
                    f.SetValue(copy, Remap(f.GetValue(value), map, depth + 1));
                }
                return copy;
            }
            return value;
        }

        static object New(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
        }

        static bool IsSerialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsLiteral && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        // ---- Resources placeholders ----

        // A component added to a placeholder gets, for each serialized field of type GameObject or
        // a Component that is still empty, the child named after the field (a placeholder child
        // when the view made none) holding that component, unless the view leaves it empty. Arrays of objects or of [Serializable]
        // classes get as many as the prefab's view gives (PrefabView), each under a child named
        // "field[i]"; an array the script made itself has its empty entries filled. Other arrays,
        // lists and strings stay empty; a [Serializable] class is made and its own fields filled
        // the same way (under the child of its field's name where the view lists one).
        static void FillPlaceholder(Component c, GameObject go)
        {
            if (go.m_placeholderDepth >= PlaceholderDepthMax)
            {
                return;
            }
            FillFields(c, go, 0);
        }

        // part: go is the child the view lists for a [Serializable] class field (its objects may
        // then sit deeper under it, as texts under the part's root).
        static void FillFields(object target, GameObject go, int depth, bool part = false)
        {
            foreach (FieldInfo f in SerializedFields(target.GetType()))
            {
                object value = f.GetValue(target);
                Type ft = f.FieldType;
                if (value is Array made && made.Length > 0)
                {
                    FillArray(made, go, f.Name, depth, part);
                    continue;
                }
                if (value != null && IsSerializableClass(value.GetType()) && depth < PlaceholderDepthMax)
                {
                    GameObject node = Under(go, f.Name);
                    FillFields(value, node, depth + 1, node != go);
                    continue;
                }
                if (value is Object existing ? existing : value != null)
                {
                    continue;
                }
                if (ft.IsArray && (IsPlaceable(ft.GetElementType()) || IsSerializableClass(ft.GetElementType())))
                {
                    PrefabView.Node sized = PrefabView.Array(go, f.Name);
                    Array items = Array.CreateInstance(ft.GetElementType(), sized != null ? sized.size : PrefabView.DefaultArrayLength);
                    FillArray(items, go, f.Name, depth, part);
                    f.SetValue(target, items);
                    continue;
                }
                if (ft.IsArray || ft == typeof(string) || (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)))
                {
                    // the serializer leaves no array, list or string null: they stay empty
                    f.SetValue(target, ft.IsArray ? Array.CreateInstance(ft.GetElementType(), 0) : ft == typeof(string) ? "" : Activator.CreateInstance(ft));
                    continue;
                }
                if (IsSerializableClass(ft))
                {
                    if (depth < PlaceholderDepthMax)
                    {
                        object instance = New(ft);
                        GameObject node = Under(go, f.Name);
                        FillFields(instance, node, depth + 1, node != go);
                        f.SetValue(target, instance);
                    }
                    continue;
                }
                if (IsPlaceable(ft) && !PrefabView.Empty(go, f.Name))
                {
                    GameObject child = Child(go, f.Name, null, part);
                    object placed = ft == typeof(GameObject) ? child : child.GetComponent(ft);
                    // a blank prefab's camera is its UI's (camera_UI): NGUI draws orthographically
                    if (placed is Camera camera)
                    {
                        // A Camera added in Unity starts as a perspective camera; this one is
                        // switched to orthographic.
                        camera.orthographic = true;
                    }
                    f.SetValue(target, placed);
                }
            }
        }

        static void FillArray(Array items, GameObject go, string field, int depth, bool part = false)
        {
            Type et = items.GetType().GetElementType();
            bool placeable = IsPlaceable(et);
            if (!placeable && !(IsSerializableClass(et) && depth < PlaceholderDepthMax))
            {
                return;
            }
            PrefabView.Node sized = PrefabView.Array(go, field);
            for (int i = 0; i < items.Length; ++i)
            {
                object item = items.GetValue(i);
                if (item is Object existing ? existing : item != null)
                {
                    continue;
                }
                GameObject child = Child(go, field + "[" + i + "]", sized, part);
                if (placeable)
                {
                    items.SetValue(et == typeof(GameObject) ? child : child.GetComponent(et), i);
                }
                else
                {
                    object instance = New(et);
                    FillFields(instance, child, depth + 1);
                    PrefabView.SetEntry(instance, child);
                    items.SetValue(instance, i);
                }
            }
        }

        // A [Serializable] class field's objects: under the child of the field's name where the
        // view lists one (two such fields of one class then get objects of their own), else beside it.
        static GameObject Under(GameObject go, string field)
        {
            foreach (Transform c in go.transform.m_children)
            {
                if (c.gameObject.name == field)
                {
                    return c.gameObject;
                }
            }
            return go;
        }

        // The child of that name (one the view made; in a [Serializable] part's own node, part, a
        // deeper one the view made there when no child has the name), else a placeholder child
        // holding what the array line lists.
        static GameObject Child(GameObject go, string name, PrefabView.Node sized, bool part = false)
        {
            GameObject made = Under(go, name);
            if (made == go && part)
            {
                made = Below(go, name) ?? go;
            }
            if (made != go)
            {
                return made;
            }
            GameObject child = (GameObject)PlaceholderChild(go, name, typeof(GameObject));
            if (sized != null)
            {
                PrefabView.Build(child, sized.children);
            }
            return child;
        }

        // The first object of that name the view made under go, depth first.
        static GameObject Below(GameObject go, string name)
        {
            foreach (Transform c in go.transform.m_children)
            {
                if (!c.gameObject.m_fromView)
                {
                    continue;
                }
                GameObject found = c.gameObject.name == name ? c.gameObject : Below(c.gameObject, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static bool IsPlaceable(Type ft)
        {
            return ft == typeof(GameObject) || (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract);
        }

        // A placeholder child of go, named name, as the object (or its component of type ft).
        internal static object PlaceholderChild(GameObject go, string name, Type ft)
        {
            GameObject child = new GameObject(name, go.m_asset);
            child.m_placeholder = true;
            child.m_placeholderDepth = go.m_placeholderDepth + 1;
            RemoveRoot(child);
            child.transform.m_parent = go.transform;
            go.transform.m_children.Add(child.transform);
            return ft == typeof(GameObject) ? child : child.GetComponent(ft);
        }

        // A class of the game's own marked [Serializable] (not an engine object or a delegate).
        static bool IsSerializableClass(Type ft)
        {
            return ft.IsClass && !ft.IsAbstract && !ft.IsGenericType && ft.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft)
                && ft.Assembly != typeof(EngineLoop).Assembly && ft.Assembly != typeof(object).Assembly;
        }

        static FieldInfo[] SerializedFields(Type type)
        {
            if (!s_serialized.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != null && t.Assembly != typeof(EngineLoop).Assembly; t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerialized(f))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                s_serialized[type] = fields;
            }
            return fields;
        }

        /// <summary>A blank prefab for a Resources path: outside the scene; its components are
        /// added when asked for, its children are those its view file lists.</summary>
        internal static GameObject MakePrefab(string name, TextAsset view)
        {
            // Unity's Resources.Load returns the stored prefab with its saved components and field
            // values. This one has only the children its view text lists, and it has no components
            // until one is added or asked for.
            GameObject go = new GameObject(name, true);
            go.m_placeholder = true;
            if (view != null)
            {
                go.m_view = PrefabView.Parse(view.text);
                PrefabView.Build(go, go.m_view.root.children);
            }
            return go;
        }

        // ---- scenes ----

        internal static void LoadScene(string name)
        {
            // Any name is queued and later loaded as a placeholder scene. In Unity, loading a
            // scene that is not in the build settings logs an error and loads nothing.
            s_pendingScene = name;
        }

        internal static void LoadScene(int index)
        {
            // The build index is read as a value of a game enum named SceneType, not taken from
            // Unity's build settings list. For example, index 2 loads the scene named after the
            // enum member whose value is 2.
            Type sceneType = FindType("SceneType");
            string name = sceneType != null && sceneType.IsEnum ? Enum.GetName(sceneType, index) : null;
            if (name == null)
            {
                Debug.LogError(string.Format("Scene with build index {0} couldn't be loaded: no such scene", index));
                return;
            }
            LoadScene(name);
        }

        // The scene is a blank placeholder: one root object named after the scene, holding the
        // component of the class of that name.
        static void ApplySceneLoad()
        {
            string name = s_pendingScene;
            s_pendingScene = null;
            foreach (GameObject root in s_roots.ToArray())
            {
                if (!root.m_keep)
                {
                    DestroyNow(root);
                }
            }
            sceneName = name;
            Time.LevelLoaded();
            Debug.Log(string.Format("Scene loaded: {0}", name));
            // In Unity a scene holds what its scene asset holds. Here every load makes a new root
            // named after the scene, holding the component of the class of that name if one
            // exists, plus a Directional Light and the objects listed in the scene's text file.
            // Kept roots stay as they were.
            GameObject go = new GameObject(name);
            go.m_placeholder = true;
            Type type = FindType(name);
            if (type != null && typeof(Component).IsAssignableFrom(type))
            {
                go.AddComponent(type);
            }
            else
            {
                Debug.LogWarning(string.Format("Scene {0}: no component class of that name", name));
            }
            // The light a new Unity scene holds.
            new GameObject("Directional Light").AddComponent<Light>();
            // The root objects the scene's asset holds, when Scenes/<name>.txt beside the program
            // lists them, one a line: "Name" or "Name: Component, Component" (blank placeholders).
            string list = Path.Combine(AppContext.BaseDirectory, "Scenes", name + ".txt");
            foreach (string line in File.Exists(list) ? File.ReadAllLines(list) : new string[0])
            {
                string[] parts = line.Trim().Split(':');
                if (parts[0].Length == 0 || parts[0].StartsWith("#"))
                {
                    continue;
                }
                GameObject obj = new GameObject(parts[0].Trim());
                obj.m_placeholder = true;
                foreach (string c in parts.Length > 1 ? parts[1].Split(',') : new string[0])
                {
                    Type t = FindType(c.Trim());
                    if (t != null)
                    {
                        obj.AddComponent(t);
                    }
                }
            }
        }

        /// <summary>A type by full name, in the loaded assemblies or the *.dll files beside the program.</summary>
        internal static Type FindType(string fullName)
        {
            if (s_types.TryGetValue(fullName, out Type found))
            {
                return found;
            }
            found = Search(AppDomain.CurrentDomain.GetAssemblies(), fullName);
            if (found == null)
            {
                HashSet<string> loaded = new HashSet<string>(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetName().Name));
                foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
                {
                    if (loaded.Contains(Path.GetFileNameWithoutExtension(dll)))
                    {
                        continue;
                    }
                    try
                    {
                        Assembly a;
                        try
                        {
                            a = Assembly.Load(new AssemblyName(Path.GetFileNameWithoutExtension(dll)));
                        }
                        catch (Exception)
                        {
                            a = Assembly.LoadFrom(dll);
                        }
                        found = Search(new[] { a }, fullName);
                    }
                    catch (Exception)
                    {
                        // not a .NET assembly
                    }
                    if (found != null)
                    {
                        break;
                    }
                }
            }
            s_types[fullName] = found;
            return found;
        }

        static Type Search(IEnumerable<Assembly> assemblies, string fullName)
        {
            foreach (Assembly a in assemblies.OrderBy(a => a.GetName().Name == "Game" ? 0 : 1))
            {
                Type t = a.GetType(fullName, false);
                if (t != null)
                {
                    return t;
                }
            }
            return null;
        }
    }
}
