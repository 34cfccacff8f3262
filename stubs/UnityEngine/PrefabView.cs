// Stand-in for the Unity engine, written from what src/ calls: not Unity's code.
// PrefabView: the stand-in's own plain form of a prefab (not a Unity type), read from a text file
// beside the prefab's Resources path (BoxUI/MessageBox.view for "BoxUI/MessageBox"). One line a
// child, two more spaces for a child of the line above:
//
//   # a comment
//   BoxArea: Animation        a child of the prefab's root; ": Type, Type" are components it holds
//     Title                   a child of BoxArea (a blank placeholder: it gets the component asked for)
//   uiSortList = 12           the arrays of objects of that field name, on any script of the prefab
//     Sprite_ArrowUp          (or of what is made under it), get 12 placeholders, each holding these
//   go_Prefab.toggle = 0      the field toggle of the scripts on the objects named go_Prefab stays
//   toggle = 0                empty (the prefab holds none there); without "go_Prefab." on all of them
//   Wall: UnityEngine.BoxCollider | layer=13 localPosition=0,1.2,0 size=40,2.4,1
//                             after "|", values set on the child: a member of that name of the
//                             object (layer), its transform or one of its components (a serialized
//                             private field too), first found;
//                             a vector is "x,y,z", an enum value its name
//   countRecords[0] | countType=Win   on an array entry's child ("field[i]"), a value that no member
//                             of the child takes is set on the [Serializable] entry made there
//
// Arrays that no view sizes get 40 placeholders.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal sealed class PrefabView
    {
        internal sealed class Node
        {
            public string name;
            public string[] components = new string[0];
            public int size = -1;   // an array line's size
            public string[] values = new string[0];
            public readonly List<Node> children = new List<Node>();
        }

        internal const int DefaultArrayLength = 40;

        internal readonly Node root = new Node();
        internal readonly Dictionary<string, Node> arrays = new Dictionary<string, Node>();

        internal static PrefabView Parse(string text)
        {
            PrefabView view = new PrefabView();
            List<KeyValuePair<int, Node>> open = new List<KeyValuePair<int, Node>> { new KeyValuePair<int, Node>(-1, view.root) };
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                int indent = raw.Length - raw.TrimStart(' ').Length;
                while (open[open.Count - 1].Key >= indent)
                {
                    open.RemoveAt(open.Count - 1);
                }
                Node node = new Node();
                string[] valued = line.Split('|');
                if (valued.Length > 1)
                {
                    line = valued[0].Trim();
                    node.values = valued[1].Split(new[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
                }
                string[] sized = line.Split('=');
                if (sized.Length == 2 && int.TryParse(sized[1].Trim(), out int size))
                {
                    node.name = sized[0].Trim();
                    node.size = size;
                    if (!view.arrays.ContainsKey(node.name))
                    {
                        view.arrays[node.name] = node;
                    }
                }
                else
                {
                    string[] parts = line.Split(':');
                    node.name = parts[0].Trim();
                    node.components = parts.Length > 1 ? parts[1].Split(',') : node.components;
                    open[open.Count - 1].Value.children.Add(node);
                }
                open.Add(new KeyValuePair<int, Node>(indent, node));
            }
            return view;
        }

        // The array line of that field for an object: from the view of the nearest prefab (or
        // copy of one) it stands in.
        internal static Node Array(GameObject go, string field)
        {
            for (Transform t = go.transform; t != null; t = t.m_parent)
            {
                PrefabView view = t.gameObject.m_view;
                if (view != null && view.arrays.TryGetValue(field, out Node node))
                {
                    return node;
                }
            }
            return null;
        }

        // Whether the view leaves that object field of the scripts on go empty ("go.field = 0" or
        // "field = 0").
        internal static bool Empty(GameObject go, string field)
        {
            Node node = Array(go, go.name + "." + field) ?? Array(go, field);
            return node != null && node.size == 0;
        }

        // Blank placeholder children of go, as the nodes list them.
        internal static void Build(GameObject go, List<Node> nodes)
        {
            foreach (Node node in nodes)
            {
                GameObject child = (GameObject)EngineLoop.PlaceholderChild(go, node.name, typeof(GameObject));
                child.m_fromView = true;
                foreach (string c in node.components)
                {
                    System.Type type = EngineLoop.FindType(c.Trim());
                    if (type != null)
                    {
                        child.AddComponent(type);
                    }
                }
                List<object> targets = new List<object> { child };
                targets.AddRange(child.m_components);
                List<string> entry = new List<string>();
                foreach (string v in node.values)
                {
                    if (!Set(targets, v.Split('=')))
                    {
                        if (node.name.EndsWith("]"))
                        {
                            entry.Add(v);
                        }
                        else
                        {
                            Debug.LogError(string.Format("View of {0}: no member {1}", node.name, v.Split('=')[0]));
                        }
                    }
                }
                child.m_entryValues = entry.ToArray();
                Build(child, node.children);
            }
        }

        // The values of an array entry's child that it kept for the [Serializable] entry made there.
        internal static void SetEntry(object entry, GameObject child)
        {
            foreach (string v in child.m_entryValues)
            {
                if (!Set(new List<object> { entry }, v.Split('=')))
                {
                    Debug.LogError(string.Format("View of {0}: no member {1}", child.name, v.Split('=')[0]));
                }
            }
        }

        // Sets the member of that name of the first target that has one.
        static bool Set(List<object> targets, string[] pair)
        {
            foreach (object target in targets)
            {
                FieldInfo f = target.GetType().GetField(pair[0], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                PropertyInfo p = f == null ? target.GetType().GetProperty(pair[0]) : null;
                System.Type type = f != null ? f.FieldType : p != null && p.CanWrite ? p.PropertyType : null;
                if (type == null)
                {
                    continue;
                }
                object value;
                if (type == typeof(Vector3))
                {
                    float[] n = System.Array.ConvertAll(pair[1].Split(','), x => float.Parse(x, CultureInfo.InvariantCulture));
                    value = new Vector3(n[0], n[1], n[2]);
                }
                else
                {
                    value = type.IsEnum ? System.Enum.Parse(type, pair[1]) : System.Convert.ChangeType(pair[1], type, CultureInfo.InvariantCulture);
                }
                if (f != null)
                {
                    f.SetValue(target, value);
                }
                else
                {
                    p.SetValue(target, value);
                }
                return true;
            }
            return false;
        }
    }
}
