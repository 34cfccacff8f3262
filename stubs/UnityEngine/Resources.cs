// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// Resources and AssetBundle: text files from a folder (the Resources folder beside the program, or
// a bundle's folder or zip file); anything else is a blank placeholder (a prefab is a GameObject
// named after its path that gets components when asked).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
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

    // The assets of one store, by path: text files read through `read`, placeholders for the rest.
    internal sealed class AssetStore
    {
        readonly Func<string, TextAsset> m_read;
        readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();
        readonly Dictionary<string, GameObject> m_prefabs = new Dictionary<string, GameObject>();

        internal AssetStore(Func<string, TextAsset> read) { m_read = read; }

        internal Object Load(string path, Type type)
        {
            string key = type.FullName + ":" + path;
            if (m_loaded.TryGetValue(key, out Object cached) && cached)
            {
                return cached;
            }
            Object result = null;
            string name = Path.GetFileName(path.TrimEnd('/'));
            if (type == typeof(Object) || type == typeof(RuntimeAnimatorController))
            {
                // an animator controller in plain data, when its path has one
                TextAsset data = m_read(path + ".controller");
                result = data != null ? RuntimeAnimatorController.Parse(name, data.text) : null;
            }
            if (result == null && type.IsAssignableFrom(typeof(TextAsset)))
            {
                result = m_read(path);
            }
            if (result != null || type == typeof(TextAsset))
            {
                // a text file, a controller, or none
            }
            else if (type == typeof(Object) || type == typeof(GameObject))
            {
                return Prefab(path, name);
            }
            else if (typeof(Component).IsAssignableFrom(type))
            {
                return Prefab(path, name).GetComponent(type);
            }
            else if (!type.IsAbstract)
            {
                result = (Object)Activator.CreateInstance(type, true);
                result.name = name;
            }
            if (result != null)
            {
                m_loaded[key] = result;
            }
            return result;
        }

        // One blank prefab per path, whatever type it is asked as.
        GameObject Prefab(string path, string name)
        {
            if (!m_prefabs.TryGetValue(path, out GameObject prefab) || !prefab)
            {
                prefab = EngineLoop.MakePrefab(name, m_read(path + ".view"));
                m_prefabs[path] = prefab;
            }
            return prefab;
        }

        internal static TextAsset Text(string name, byte[] bytes)
        {
            TextAsset t = new TextAsset(bytes);
            t.name = Path.GetFileNameWithoutExtension(name);
            return t;
        }

        // A name matches a file by its name with or without extension, exactly first and then
        // ignoring case.
        internal static string Match(IEnumerable<string> names, string wanted)
        {
            string loose = null;
            foreach (string n in names)
            {
                if (n.EndsWith(".view") != wanted.EndsWith(".view"))
                {
                    continue;   // a prefab's view file (PrefabView) is no text asset
                }
                string file = Path.GetFileName(n);
                string stem = Path.GetFileNameWithoutExtension(n);
                if (stem == wanted || file == wanted)
                {
                    return n;
                }
                if (loose == null && (string.Equals(stem, wanted, StringComparison.OrdinalIgnoreCase) || string.Equals(file, wanted, StringComparison.OrdinalIgnoreCase)))
                {
                    loose = n;
                }
            }
            return loose;
        }

        // A text file under a folder for a path below it.
        internal static TextAsset ReadFromFolder(string root, string path)
        {
            string full = Path.Combine(root, path.Replace('\\', '/').Trim('/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir))
            {
                return null;
            }
            string file = Match(Directory.GetFiles(dir), Path.GetFileName(full));
            return file != null ? Text(file, File.ReadAllBytes(file)) : null;
        }
    }

    public static class Resources
    {
        static readonly AssetStore s_store = new AssetStore(path => AssetStore.ReadFromFolder(Root, path));

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        public static Object Load(string path, Type systemTypeInstance) { return s_store.Load(path, systemTypeInstance); }

        // Text assets: every file of the folder. Other kinds: none.
        public static T[] LoadAll<T>(string path) where T : Object
        {
            List<T> list = new List<T>();
            string dir = Path.Combine(Root, path.Replace('\\', '/').Trim('/'));
            if (typeof(T).IsAssignableFrom(typeof(TextAsset)) && Directory.Exists(dir))
            {
                string[] files = Directory.GetFiles(dir);
                Array.Sort(files, StringComparer.Ordinal);
                foreach (string file in files.Where(f => !f.EndsWith(".view")))
                {
                    list.Add((T)(Object)AssetStore.Text(file, File.ReadAllBytes(file)));
                }
            }
            return list.ToArray();
        }

        public static void UnloadUnusedAssets() { }
    }

    // A bundle is a folder or a zip file of assets; its assets are loaded by name as Resources are.
    public class AssetBundle : Object
    {
        AssetStore m_store;

        public static AssetBundle LoadFromFile(string path)
        {
            AssetBundle bundle = new AssetBundle();
            bundle.name = Path.GetFileNameWithoutExtension(path);
            if (Directory.Exists(path))
            {
                bundle.m_store = new AssetStore(name => AssetStore.ReadFromFolder(path, name));
                return bundle;
            }
            if (!File.Exists(path))
            {
                return null;
            }
            Dictionary<string, byte[]> entries = new Dictionary<string, byte[]>();
            try
            {
                using (ZipArchive zip = ZipFile.OpenRead(path))
                {
                    foreach (ZipArchiveEntry e in zip.Entries)
                    {
                        using (MemoryStream ms = new MemoryStream())
                        using (Stream s = e.Open())
                        {
                            s.CopyTo(ms);
                            entries[e.FullName] = ms.ToArray();
                        }
                    }
                }
            }
            catch (InvalidDataException)
            {
                Debug.LogWarning(string.Format("AssetBundle {0}: not a folder or zip file; it holds placeholders only", path));
            }
            bundle.m_store = new AssetStore(name =>
            {
                string found = AssetStore.Match(entries.Keys, Path.GetFileName(name.Trim('/')));
                return found != null ? AssetStore.Text(found, entries[found]) : null;
            });
            return bundle;
        }

        public T LoadAsset<T>(string name) where T : Object { return (T)m_store.Load(name, typeof(T)); }

        public void Unload(bool unloadAllLoadedObjects) { m_destroyed = true; }
    }
}
