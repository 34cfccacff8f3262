// Stand-in for the Unity player, over the UnityEngine stand-in: not Unity's code.
// Loads the first scene (LogoScene, or the scene named by the first argument) and runs frames,
// reading commands from standard input, one a line:
//   frames N                  run N frames
//   send PATH METHOD [ARG]    SendMessage to the object at PATH (e.g. LogoScene/Button; names may hold spaces)
//   input PATH TEXT           set the text of the input field (UIInput) at PATH
//                             (both refuse an object that is hidden, as a finger can't reach it)
//   tap                       touch the screen (the mouse's left button, pressed for a frame)
//   dump [PATH]               print the live hierarchy under PATH, with the text its labels show
//                             and the state of its toggles
//   quit                      stop (so does the end of the input)
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "LogoScene");
        Frame();

        string line;
        if (EngineLoop.quitRequested)
        {
            return 0;
        }
        while ((line = Console.In.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            string rest = words.Length > 1 ? words[1].Trim() : "";
            Console.WriteLine("> " + line.Trim());
            try
            {
                switch (words[0])
                {
                    case "frames":
                        int n;
                        if (!int.TryParse(rest, out n) || n < 0)
                        {
                            Console.WriteLine("usage: frames N");
                            break;
                        }
                        for (int i = 0; i < n && !EngineLoop.quitRequested; i++)
                        {
                            Frame();
                        }
                        break;
                    case "send":
                        Send(rest);
                        Frame();
                        break;
                    case "input":
                        Input(rest);
                        Frame();
                        break;
                    case "tap":
                        UnityEngine.Input.Tap();
                        Frame();
                        break;
                    case "dump":
                        Dump(rest);
                        break;
                    case "quit":
                        return 0;
                    default:
                        Console.WriteLine("unknown command: " + words[0]);
                        break;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("[Exception] " + ex);
            }
            if (EngineLoop.quitRequested)
            {
                Console.WriteLine("Application.Quit");
                return 0;
            }
        }
        return 0;
    }

    // One frame; while a coroutine waits on a download, frames keep to real time.
    static void Frame()
    {
        EngineLoop.RunFrame();
        if (EngineLoop.waitingOnDownload)
        {
            Thread.Sleep(33);
        }
    }

    static GameObject Find(string path)
    {
        Transform t = EngineLoop.FindPath(path, true);
        if (t == null)
        {
            Console.WriteLine("no object at " + path);
            return null;
        }
        return t.gameObject;
    }

    // The object a user can touch at path: none when it is hidden (inactive in the hierarchy).
    static GameObject FindShown(string path)
    {
        GameObject go = Find(path);
        if (go != null && !go.activeInHierarchy)
        {
            Console.WriteLine("hidden: " + path);
            return null;
        }
        return go;
    }

    static void Send(string rest)
    {
        string[] words = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length < 2)
        {
            Console.WriteLine("usage: send PATH METHOD [ARG]");
            return;
        }
        // Names may hold spaces (e.g. a list item named after its stadium): the path is the
        // longest run of leading words that names an object.
        int k = words.Length - 1;
        while (k > 1 && EngineLoop.FindPath(string.Join(" ", words, 0, k), true) == null)
        {
            k--;
        }
        GameObject go = FindShown(string.Join(" ", words, 0, k));
        if (go == null)
        {
            return;
        }
        if (words.Length > k + 1)
        {
            go.SendMessage(words[k], string.Join(" ", words, k + 1, words.Length - k - 1));
        }
        else
        {
            go.SendMessage(words[k]);
        }
    }

    // The input field is a component named UIInput with a string property `value`.
    static void Input(string rest)
    {
        string[] parts = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 1)
        {
            Console.WriteLine("usage: input PATH TEXT");
            return;
        }
        GameObject go = FindShown(parts[0]);
        if (go == null)
        {
            return;
        }
        Component field = go.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == "UIInput");
        PropertyInfo value = field?.GetType().GetProperty("value", BindingFlags.Public | BindingFlags.Instance);
        if (value == null || !value.CanWrite)
        {
            Console.WriteLine("no input field (UIInput) at " + parts[0]);
            return;
        }
        value.SetValue(field, parts.Length > 1 ? parts[1] : "");
    }

    static void Dump(string path)
    {
        if (path.Length > 0)
        {
            GameObject go = Find(path);
            if (go != null)
            {
                Dump(go, 0);
            }
            return;
        }
        Console.WriteLine("scene " + EngineLoop.sceneName + ", frame " + Time.frameCount + ", time " + Time.time.ToString("F2"));
        foreach (GameObject root in EngineLoop.roots)
        {
            Dump(root, 0);
        }
    }

    // Each object: its name, (inactive) when it is, its components, the text its labels show (a
    // component with a string `text` property) and the state of its toggles (a bool `value`).
    static void Dump(GameObject go, int depth)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append(' ', depth * 2).Append(go.name);
        if (!go.activeSelf)
        {
            sb.Append(" (inactive)");
        }
        Component[] components = go.GetComponents<Component>().Where(c => !(c is Transform)).ToArray();
        if (components.Length > 0)
        {
            sb.Append(" [").Append(string.Join(", ", components.Select(c => c.GetType().Name))).Append(']');
        }
        foreach (Component c in components)
        {
            PropertyInfo text = c.GetType().GetProperty("text", BindingFlags.Public | BindingFlags.Instance);
            if (text != null && text.PropertyType == typeof(string) && text.CanRead && text.GetIndexParameters().Length == 0)
            {
                sb.Append(" \"").Append(text.GetValue(c)).Append('"');
            }
            PropertyInfo value = c.GetType().GetProperty("value", BindingFlags.Public | BindingFlags.Instance);
            if (value != null && value.PropertyType == typeof(bool) && value.CanRead && value.GetIndexParameters().Length == 0)
            {
                sb.Append(' ').Append(c.GetType().Name).Append('=').Append(value.GetValue(c));
            }
        }
        Console.WriteLine(sb.ToString());
        foreach (Transform child in go.transform)
        {
            Dump(child.gameObject, depth + 1);
        }
    }
}
