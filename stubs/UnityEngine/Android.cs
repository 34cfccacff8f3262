// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// AndroidJavaClass/AndroidJavaObject: there is no Android here. A Java class name resolves to the
// .NET type of the same full name (in the loaded assemblies or the *.dll files beside the program)
// and calls go to its methods by name; a class that is not there logs an error and answers default.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string m_className;
        internal readonly Type m_type;
        internal object m_instance;

        internal AndroidJavaObject(string className, bool instantiate, object[] args)
        {
            m_className = className;
            m_type = EngineLoop.FindType(className);
            if (m_type == null && instantiate)
            {
                Debug.LogError(string.Format("AndroidJavaObject: java class {0} not found", className));
            }
            else if (m_type != null && instantiate)
            {
                m_instance = Activator.CreateInstance(m_type, Unwrap(args));
            }
        }

        internal AndroidJavaObject(object instance)
        {
            m_instance = instance;
            m_type = instance.GetType();
            m_className = m_type.FullName;
        }

        public AndroidJavaObject(string className, params object[] args) : this(className, true, args) { }

        static object[] Unwrap(object[] args)
        {
            if (args == null)
            {
                return new object[0];
            }
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                plain[i] = args[i] is AndroidJavaObject jo && jo.m_instance != null ? jo.m_instance : args[i];
            }
            return plain;
        }

        static object Wrap(object value, Type wanted)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(wanted) && value != null && !(value is AndroidJavaObject))
            {
                return new AndroidJavaObject(value);
            }
            if (value == null || wanted.IsInstanceOfType(value))
            {
                return value;
            }
            return Convert.ChangeType(value, wanted);
        }

        object Invoke(bool isStatic, string methodName, object[] args, Type wanted)
        {
            if (m_type == null)
            {
                Debug.LogError(string.Format("AndroidJavaObject: {0}.{1}: java class {0} not found", m_className, methodName));
                return null;
            }
            object[] given = args ?? new object[0];
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | (isStatic ? 0 : BindingFlags.Instance);
            foreach (MethodInfo m in m_type.GetMethods(flags))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || ps.Length != given.Length || (!m.IsStatic && m_instance == null))
                {
                    continue;
                }
                object[] call = new object[ps.Length];
                for (int i = 0; i < ps.Length; i++)
                {
                    call[i] = typeof(AndroidJavaObject).IsAssignableFrom(ps[i].ParameterType) ? given[i] : Wrap(Unwrap(given)[i], ps[i].ParameterType);
                }
                try
                {
                    object result = m.Invoke(m.IsStatic ? null : m_instance, call);
                    return wanted == null ? null : Wrap(result, wanted);
                }
                catch (TargetInvocationException ex)
                {
                    // A failure inside the called method is logged and gives null in this stub,
                    // whereas Unity throws an AndroidJavaException.
                    Debug.Exception(ex.InnerException ?? ex);
                    return null;
                }
            }
            // An unmatched method name or argument count is logged and answers null here, unlike
            // Unity, which throws an AndroidJavaException.
            Debug.LogError(string.Format("AndroidJavaObject: {0} has no method {1} taking {2} argument(s)", m_className, methodName, given.Length));
            return null;
        }

        static T As<T>(object value) { return value is T t ? t : default(T); }

        public void Call(string methodName, params object[] args) { Invoke(m_instance == null, methodName, args, null); }
        public T Call<T>(string methodName, params object[] args) { return As<T>(Invoke(m_instance == null, methodName, args, typeof(T))); }
        public void CallStatic(string methodName, params object[] args) { Invoke(true, methodName, args, null); }
        public T CallStatic<T>(string methodName, params object[] args) { return As<T>(Invoke(true, methodName, args, typeof(T))); }

        public T GetStatic<T>(string fieldName)
        {
            if (m_type == null)
            {
                Debug.LogError(string.Format("AndroidJavaObject: {0}.{1}: java class {0} not found", m_className, fieldName));
                return default(T);
            }
            BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;
            FieldInfo f = m_type.GetField(fieldName, flags);
            PropertyInfo p = f == null ? m_type.GetProperty(fieldName, flags) : null;
            if (f == null && p == null)
            {
                Debug.LogError(string.Format("AndroidJavaObject: {0} has no static field {1}", m_className, fieldName));
                return default(T);
            }
            return As<T>(Wrap(f != null ? f.GetValue(null) : p.GetValue(null), typeof(T)));
        }

        /// <summary>
        /// Dispose does nothing in this stub; in Unity it releases the reference to the Java
        /// object.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, false, null) { }
    }
}
