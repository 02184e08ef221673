/*
 * Drives the game from text commands. Run splits a line into tokens, resolves object paths through
 * EngineHost.Find, and turns the first token into one of these: a click, a drag, a key press, a
 * wait, a trigger or collision message, or a reflective member call. Around every command that can
 * change the scene it does four things: it snapshots the hierarchy as path-to-state strings, steps
 * one frame, snapshots again, and prints the difference as added, changed and removed objects.
 * Errors from any command, including missing arguments, are printed, and the frame is still
 * stepped. The show command prints a subtree instead and skips both the step and the diff.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The player's commands: click, drag, key, wait, enter, hit, call, show and quit. Each prints what it
/// changed in the scene: objects that came or went, turned on or off, and label texts and sprite names.
/// </summary>
public class Commands
{
    /// <summary>
    /// Returns false only for quit, which ends the input loop. Blank lines and lines starting with
    /// # are skipped as comments. A missing argument throws an index error, which the catch turns
    /// into a failed line.
    /// </summary>
    public bool Run(string line)
    {
        string[] parts = Split(line.Trim());
        if (parts.Length == 0 || parts[0].StartsWith("#"))
        {
            return true;
        }
        // The snapshot is taken before the command runs, so the diff shows both the command's
        // immediate effects and those of the following frame.
        Dictionary<string, string> before = Snapshot();
        try
        {
            switch (parts[0])
            {
                case "quit":
                    return false;
                case "click":
                    Report(UICamera.Click(Need(parts[1])), parts[1]);
                    break;
                case "drag":
                    Report(UICamera.Drag(Need(parts[1]), new Vector2(Number(parts[2]), 0)), parts[1]);
                    break;
                case "key":
                    // The name escape is mapped directly. Other names are parsed
                    // case-insensitively against KeyCode, so space and Space both work.
                    Input.PressKey(parts[1] == "escape" ? KeyCode.Escape : (KeyCode)Enum.Parse(typeof(KeyCode), parts[1], true));
                    break;
                case "wait":
                    EngineHost.Wait(Number(parts[1]));
                    break;
                case "enter":
                    // The receiver gets the first Collider found on the second object or its
                    // children.
                    Need(parts[1]).SendMessage("OnTriggerEnter", Need(parts[2]).GetComponentInChildren<Collider>());
                    break;
                case "hit":
                    Need(parts[1]).SendMessage("OnCollisionEnter", new Collision(Need(parts[2])));
                    break;
                case "call":
                    Call(parts);
                    break;
                case "show":
                    Show(Need(parts[1]).transform, "");
                    return true;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    return true;
            }
        }
        catch (Exception e)
        {
            // An exception thrown inside a member invoked by call arrives wrapped in
            // TargetInvocationException, so the inner message is printed instead.
            Console.WriteLine("failed: " + (e is TargetInvocationException ? e.InnerException : e).Message);
        }
        // Even a failed command steps one frame and reports what changed.
        EngineHost.Step();
        PrintChanges(before, Snapshot());
        return true;
    }

    /// <summary>
    /// Splits on runs of spaces and keeps a double-quoted token whole, quotes included, so click
    /// "A/B C" yields two tokens. For an unclosed quote, IndexOf gives -1 and end becomes 0. For a
    /// last unquoted token, end becomes -1. Either way, end &lt;= 0 stretches the token to the end
    /// of the line.
    /// </summary>
    static string[] Split(string line)
    {
        List<string> parts = new List<string>();
        int i = 0;
        while (i < line.Length)
        {
            if (line[i] == ' ')
            {
                i++;
                continue;
            }
            int end = line[i] == '"' ? line.IndexOf('"', i + 1) + 1 : line.IndexOf(' ', i);
            if (end <= 0)
            {
                end = line.Length;
            }
            parts.Add(line.Substring(i, end - i));
            i = end;
        }
        return parts.ToArray();
    }

    static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Quotes are trimmed so quoted paths with spaces resolve. An unknown path throws, which Run
    /// reports as failed.
    /// </summary>
    static GameObject Need(string path)
    {
        GameObject go = EngineHost.Find(path.Trim('"'));
        if (go == null)
        {
            throw new ArgumentException("no object " + path);
        }
        return go;
    }

    /// <summary>
    /// Prints a note only when UICamera returns false for the event. Nothing is printed when it
    /// returns true.
    /// </summary>
    static void Report(bool delivered, string path)
    {
        if (!delivered)
        {
            Console.WriteLine("not delivered: " + path);
        }
    }

    // call PATH TYPE.METHOD ARGS; PATH "-" calls a static member, a field or property takes one value or prints its own.
    static void Call(string[] parts)
    {
        // Splitting at the last dot lets namespaced types work: A.B.Type.Run gives type A.B.Type
        // and member Run. The first loaded assembly that defines the type wins. If none does,
        // First throws and the line fails.
        int dot = parts[2].LastIndexOf('.');
        Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(parts[2].Substring(0, dot))).First(t => t != null);
        string name = parts[2].Substring(dot + 1);
        object target = parts[1] == "-" ? null : Need(parts[1]).GetComponent(type);
        string[] args = parts.Skip(3).ToArray();
        // Non-public members are included. Whether a target exists decides between a static and an
        // instance search.
        BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | (target == null ? BindingFlags.Static : BindingFlags.Instance);
        // Fields are looked up first, then properties. A method is sought only when neither
        // exists.
        MemberInfo member = type.GetField(name, flags) ?? (MemberInfo)type.GetProperty(name, flags);
        if (member != null)
        {
            FieldInfo field = member as FieldInfo;
            if (args.Length == 0)
            {
                Console.WriteLine("= " + (field != null ? field.GetValue(target) : ((PropertyInfo)member).GetValue(target)));
                return;
            }
            Type valueType = field != null ? field.FieldType : ((PropertyInfo)member).PropertyType;
            // Only the first argument becomes the new value, and extra arguments are ignored.
            object value = Arg(args[0], valueType);
            if (field != null)
            {
                field.SetValue(target, value);
            }
            else
            {
                ((PropertyInfo)member).SetValue(target, value);
            }
            return;
        }
        // Overloads are told apart only by parameter count. Among several with the same count, the
        // first returned by GetMethods is taken, and no match at all throws from First.
        MethodInfo method = type.GetMethods(flags).First(m => m.Name == name && m.GetParameters().Length == args.Length);
        ParameterInfo[] ps = method.GetParameters();
        object result = method.Invoke(target, args.Select((a, i) => Arg(a, ps[i].ParameterType)).ToArray());
        if (method.ReturnType != typeof(void))
        {
            Console.WriteLine("= " + result);
        }
    }

    /// <summary>
    /// A token starting with a quote always becomes a string with its quotes trimmed, whatever the
    /// parameter type. A path starting with / yields the object itself for a GameObject parameter,
    /// and otherwise that object's component of the parameter type. Enum names match
    /// case-sensitively. Anything else is converted with invariant culture, so 1.5 becomes 1.5f for
    /// a float.
    /// </summary>
    static object Arg(string s, Type type)
    {
        if (s.StartsWith("\""))
        {
            return s.Trim('"');
        }
        if (s.StartsWith("/") || s.StartsWith("\"/"))
        {
            GameObject go = Need(s);
            return type == typeof(GameObject) ? go : (object)go.GetComponent(type);
        }
        if (type.IsEnum)
        {
            return Enum.Parse(type, s);
        }
        return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints one line per object, indented two spaces per level. The (off) mark reflects the
    /// object's own active flag, regardless of its parents.
    /// </summary>
    static void Show(Transform t, string indent)
    {
        Console.WriteLine(indent + t.name + (t.gameObject.activeSelf ? "" : " (off)") + Describe(t.gameObject));
        for (int i = 0; i < t.childCount; i++)
        {
            Show(t.GetChild(i), indent + "  ");
        }
    }

    /// <summary>
    /// Appends the label text and the sprite name when those components exist, with (hidden) when
    /// that component itself is disabled. Both can appear on one object.
    /// </summary>
    static string Describe(GameObject go)
    {
        string s = "";
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            s += " text=\"" + label.text + "\"" + (label.enabled ? "" : " (hidden)");
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null)
        {
            s += " sprite=" + sprite.spriteName + (sprite.enabled ? "" : " (hidden)");
        }
        return s;
    }

    /// <summary>
    /// Maps each object's slash-joined path from its root to its on/off flag plus the Describe
    /// output. For example, the menu's VideoReward copy is keyed as UI Root/VideoAds/VideoReward.
    /// Siblings with the same name share a key, and the later one overwrites the earlier.
    /// </summary>
    static Dictionary<string, string> Snapshot()
    {
        Dictionary<string, string> state = new Dictionary<string, string>();
        foreach (GameObject root in EngineHost.Roots)
        {
            Add(state, root.transform, root.name);
        }
        return state;
    }

    /// <summary>
    /// Each parent is stored before its children, depth first.
    /// </summary>
    static void Add(Dictionary<string, string> state, Transform t, string path)
    {
        state[path] = (t.gameObject.activeSelf ? "on" : "off") + Describe(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            Add(state, c, path + "/" + c.name);
        }
    }

    /// <summary>
    /// Prints + for paths only in after, ~ for paths whose state string changed, and - for paths
    /// only in before. Descendants that follow a printed new or removed path are folded into it.
    /// The added / keeps a sibling such as A/Bx from counting as inside A/B.
    /// </summary>
    static void PrintChanges(Dictionary<string, string> before, Dictionary<string, string> after)
    {
        string lastNew = null;
        foreach (KeyValuePair<string, string> p in after)
        {
            string old;
            if (!before.TryGetValue(p.Key, out old))
            {
                if (lastNew == null || !p.Key.StartsWith(lastNew + "/"))
                {
                    Console.WriteLine("+ " + p.Key + " " + p.Value);
                    lastNew = p.Key;
                }
            }
            else if (old != p.Value)
            {
                Console.WriteLine("~ " + p.Key + " " + p.Value);
            }
        }
        string lastGone = null;
        foreach (string key in before.Keys)
        {
            if (!after.ContainsKey(key) && (lastGone == null || !key.StartsWith(lastGone + "/")))
            {
                Console.WriteLine("- " + key);
                lastGone = key;
            }
        }
    }
}
