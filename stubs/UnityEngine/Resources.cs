// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Resources: text files from the Resources folder beside the program; anything else is a blank
// placeholder (a prefab is a GameObject named after its path that gets components when asked).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] m_bytes;

        public TextAsset() : this(new byte[0]) { }
        internal TextAsset(byte[] bytes) { m_bytes = bytes; }

        public byte[] bytes { get { return m_bytes; } }
        public string text
        {
            get
            {
                using (StreamReader r = new StreamReader(new MemoryStream(m_bytes), Encoding.UTF8, true))
                {
                    return r.ReadToEnd();
                }
            }
        }
        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
        static readonly Dictionary<string, GameObject> s_prefabs = new Dictionary<string, GameObject>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        // The file for a Resources path: the path with any extension, matched exactly first and
        // then ignoring case.
        static string FindFile(string path)
        {
            string full = Path.Combine(Root, path.Replace('\\', '/').Trim('/'));
            string dir = Path.GetDirectoryName(full);
            string name = Path.GetFileName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string loose = null;
            foreach (string file in Directory.GetFiles(dir))
            {
                string fn = Path.GetFileName(file);
                string stem = Path.GetFileNameWithoutExtension(file);
                if (stem == name || fn == name)
                {
                    return file;
                }
                if (loose == null && (string.Equals(stem, name, StringComparison.OrdinalIgnoreCase) || string.Equals(fn, name, StringComparison.OrdinalIgnoreCase)))
                {
                    loose = file;
                }
            }
            return loose;
        }

        static TextAsset ReadText(string file)
        {
            TextAsset t = new TextAsset(File.ReadAllBytes(file));
            t.name = Path.GetFileNameWithoutExtension(file);
            return t;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string key = systemTypeInstance.FullName + ":" + path;
            if (s_loaded.TryGetValue(key, out Object cached) && cached)
            {
                return cached;
            }
            Object result = null;
            string name = Path.GetFileName(path.TrimEnd('/'));
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
            {
                string file = FindFile(path);
                if (file != null)
                {
                    result = ReadText(file);
                }
            }
            if (result != null || systemTypeInstance == typeof(TextAsset))
            {
                // a text file, or none
            }
            else if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject))
            {
                return Prefab(path, name);
            }
            else if (typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return Prefab(path, name).GetComponent(systemTypeInstance);
            }
            else if (!systemTypeInstance.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(systemTypeInstance, true);
                result.name = name;
            }
            if (result != null)
            {
                s_loaded[key] = result;
            }
            return result;
        }

        // One blank prefab per path, whatever type it is asked as.
        static GameObject Prefab(string path, string name)
        {
            if (!s_prefabs.TryGetValue(path, out GameObject prefab) || !prefab)
            {
                prefab = EngineLoop.MakePrefab(name);
                s_prefabs[path] = prefab;
            }
            return prefab;
        }

        // Text assets: every file of the folder. Other kinds: none.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Root, path.Replace('\\', '/').Trim('/'));
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files)
                {
                    list.Add((T)(Object)ReadText(file));
                }
            }
            return list.ToArray();
        }

        public static void UnloadUnusedAssets() { }
    }
}
