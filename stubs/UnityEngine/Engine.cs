// Stand-in for the Unity engine: the frame loop and scenes (EngineHost), messages, coroutines, Time, Application, Input, Screen, Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;
public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
public enum KeyCode { Escape = 27 }

public static class EngineHost
{
    internal static List<GameObject> all = new();
    internal static List<Coroutine> cos = new();
    internal static List<(MonoBehaviour m, string name, float t)> invokes = new();
    internal static readonly object Missing = new object();
    static Action[] scenes = new Action[0];
    static int pendingLevel = -1;
    static AsyncOperation pendingOp;

    public static void SetScenes(params Action[] builders) => scenes = builders;
    public static GameObject[] Roots => all.Where(g => g.transform.p is null).ToArray();
    public static GameObject Find(string path)
    {
        var parts = path.TrimStart('/').Split(new[] { '/' }, 2);
        var r = Roots.FirstOrDefault(g => g.name == parts[0]);
        if (r is null || parts.Length == 1) return r;
        return r.transform.Find(parts[1])?.gameObject;
    }
    public static void LoadScene(int level) { Load(level, null); DoLoad(); }
    public static void Wait(float seconds)
    {
        for (int n = (int)Math.Ceiling(seconds / Time.unscaledDeltaTime - 1e-3); n > 0; n--) Step();
    }
    public static void Reset()
    {
        foreach (var c in all.SelectMany(g => g.comps.Append<Object>(g))) c.destroyed = true;
        all.Clear(); cos.Clear(); invokes.Clear();
        pendingLevel = -1; pendingOp = null;
        Application.loadedLevel = -1;
        Time.time = 0; Time.frameCount = 0; Time.timeScale = 1;
    }

    public static void Step()
    {
        Time.frameCount++;
        Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Input.Frame(true);
        var live = all.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList();
        foreach (var m in live)
            if (m.on && !m.started && !m.destroyed)
            {
                m.started = true;
                if (Call(m, "Start") is IEnumerator e) StartCo(m, e);
            }
        // FixedUpdate runs exactly once per Step here, whatever fixedDeltaTime is; Unity runs it
        // zero or more times per frame to keep a fixed step.
        Each(live, "FixedUpdate");
        Each(live, "Update");
        for (bool again = true; again;)
        {
            again = false;
            foreach (var c in cos.ToArray())
                if (!c.done && c.frame != Time.frameCount && (c.wait is WaitForSeconds ? Time.time >= c.until - 1e-4f
                    : c.wait is AsyncOperation a ? a.isDone : !(c.wait is Coroutine o) || o.done))
                {
                    Advance(c);
                    again = true;
                }
        }
        cos.RemoveAll(c => c.done);
        foreach (var i in invokes.Where(i => i.t <= Time.time + 1e-4f).ToList())
        {
            invokes.Remove(i);
            if (!i.m.destroyed) Call(i.m, i.name);
        }
        Each(live, "LateUpdate");
        Input.Frame(false);
        if (pendingLevel < 0) return;
        // An async load takes two Steps here: progress is set to 0.9 after the first, and the
        // scene is built after the second. In Unity the time depends on the load.
        if (pendingOp != null && pendingOp.progress < 0.9f) pendingOp.progress = 0.9f;
        else DoLoad();
    }
    static void Each(List<MonoBehaviour> live, string msg)
    {
        foreach (var m in live) if (m.on && m.started && !m.destroyed) Call(m, msg);
    }

    internal static void Load(int level, AsyncOperation op) => (pendingLevel, pendingOp) = (level, op);
    static void DoLoad()
    {
        int level = pendingLevel;
        var op = pendingOp;
        pendingLevel = -1; pendingOp = null;
        if (level < 0) return;
        foreach (var g in Roots) if (!g.dontDestroy) Destroy(g);
        Application.loadedLevel = level;
        if (level < scenes.Length)
            try { scenes[level](); } catch (Exception e) { Report(e); }
        else Debug.LogError("Level " + level + " is not in the scene list");
        if (op != null) { op.progress = 1; op.isDone = true; }
    }

    internal static int suspend;
    internal static void Refresh(Component c)
    {
        if (!(c is MonoBehaviour m) || suspend > 0) return;
        var go = c.go;
        bool run = !m.dying && !m.destroyed && !go.template && go.activeInHierarchy;
        if (run && !m.awoken) { m.awoken = true; Call(m, "Awake"); }
        bool on = run && m._enabled && !m.destroyed && go.activeInHierarchy;
        if (on != m.on) { m.on = on; Call(m, on ? "OnEnable" : "OnDisable"); }
        if (!go.activeInHierarchy) StopCos(m);
    }
    internal static void RefreshTree(GameObject g)
    {
        if (suspend > 0 || g.template) return;
        foreach (var t in g.transform.Tree())
            foreach (var c in t.go.comps.ToArray()) Refresh(c);
    }
    internal static void SetTemplate(GameObject g, bool template)
    {
        foreach (var t in g.transform.Tree())
        {
            t.go.template = template;
            all.Remove(t.go);
            if (!template) all.Add(t.go);
        }
    }

    /// <summary>
    /// Destruction happens at once, with OnDisable and OnDestroy called inside this call; Unity's
    /// Object.Destroy waits until after the current Update loop.
    /// </summary>
    internal static void Destroy(Object o)
    {
        if (!o) return;
        if (o is GameObject g)
        {
            var tree = g.transform.Tree().ToList();
            foreach (var t in tree)
                foreach (var c in t.go.comps.ToArray()) Kill(c);
            foreach (var t in tree) { t.go.destroyed = true; all.Remove(t.go); }
            g.transform.p?.kids.Remove(g.transform);
        }
        else if (o is Component c)
        {
            if (c is Transform) { Debug.LogError("Can't destroy Transform component"); return; }
            Kill(c);
            c.go.comps.Remove(c);
        }
        else o.destroyed = true;
    }
    static void Kill(Component c)
    {
        if (c is MonoBehaviour m && !m.dying)
        {
            m.dying = true;
            if (m.on) { m.on = false; Call(m, "OnDisable"); }
            if (m.awoken) Call(m, "OnDestroy");
            StopCos(m);
            invokes.RemoveAll(i => ReferenceEquals(i.m, m));
        }
        c.destroyed = true;
    }

    internal static Coroutine StartCo(MonoBehaviour m, IEnumerator routine)
    {
        if (routine == null) return null;
        if (m.destroyed || !m.go.activeInHierarchy)
        {
            Debug.LogError("Coroutine couldn't be started: '" + m.name + "' is inactive");
            return null;
        }
        var c = new Coroutine { owner = m };
        c.stack.Push(routine);
        cos.Add(c);
        Advance(c);
        return c;
    }
    internal static void StopCos(MonoBehaviour m) => cos.ForEach(c => { if (ReferenceEquals(c.owner, m)) c.done = true; });
    static void Advance(Coroutine c)
    {
        c.frame = Time.frameCount;
        c.wait = null;
        while (c.stack.Count > 0 && !c.done)
        {
            var e = c.stack.Peek();
            bool more;
            try { more = e.MoveNext(); }
            catch (Exception x) { Report(x); break; }
            if (!more) { c.stack.Pop(); continue; }
            if (e.Current is IEnumerator n) { c.stack.Push(n); continue; }
            c.wait = e.Current;
            if (c.wait is WaitForSeconds w) c.until = Time.time + w.seconds;
            return;
        }
        c.done = true;
    }

    static readonly Dictionary<(Type, string), MethodInfo[]> methods = new();
    internal static object Call(object target, string name, object arg = null)
    {
        var type = target.GetType();
        if (!methods.TryGetValue((type, name), out var ms))
        {
            var l = new List<MethodInfo>();
            for (var t = type; t != null; t = t.BaseType)
                l.AddRange(t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(mi => mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition));
            methods[(type, name)] = ms = l.ToArray();
        }
        if (ms.Length == 0) return Missing;
        var f = ms.FirstOrDefault(mi => arg == null ? mi.GetParameters().Length == 0 : mi.GetParameters().Length == 1 && mi.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
            ?? ms.FirstOrDefault(mi => mi.GetParameters().Length == 0);
        if (f == null) return Missing;
        var ps = f.GetParameters();
        try
        {
            return f.Invoke(target, ps.Length == 0 ? null : new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) });
        }
        catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
        catch (Exception e) { Report(e); }
        return null;
    }
    internal static void Report(Exception e)
    {
        var line = (e.StackTrace ?? "").Split('\n')[0].Trim();
        Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + (line.Length > 0 ? " " + line : ""));
    }
}

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; } = 1 / 30f;
    /// <summary>
    /// Fixed at 1/30 s, unlike Unity's measured frame time, so each Step advances time by 1/30 s
    /// times timeScale.
    /// </summary>
    public static float unscaledDeltaTime => 1 / 30f;
    public static float fixedDeltaTime { get; set; } = 1 / 30f;
    public static float timeScale { get; set; } = 1;
    public static int frameCount { get; internal set; }
}

public static class Application
{
    public static int loadedLevel { get; internal set; } = -1;
    public static string persistentDataPath { get; set; } = "save";
    public static void LoadLevel(int index) => EngineHost.Load(index, null);
    public static AsyncOperation LoadLevelAsync(int index)
    {
        var op = new AsyncOperation();
        EngineHost.Load(index, op);
        return op;
    }
    public static void Quit()
    {
        // Only sends OnApplicationQuit, and everything keeps running, unlike a Unity player, which
        // then exits.
        foreach (var m in EngineHost.all.SelectMany(g => g.comps.OfType<MonoBehaviour>()).ToList())
            if (!m.destroyed) EngineHost.Call(m, "OnApplicationQuit");
    }
}

public static class Input
{
    static HashSet<KeyCode> next = new(), now = new HashSet<KeyCode>();
    /// <summary>
    /// Keys come only from PressKey: a pressed key reads as down throughout the next Step, then
    /// clears.
    /// </summary>
    public static void PressKey(KeyCode key) => next.Add(key);
    public static bool GetKeyDown(KeyCode key) => now.Contains(key);
    internal static void Frame(bool begin)
    {
        now = begin ? next : new HashSet<KeyCode>();
        if (begin) next = new HashSet<KeyCode>();
    }
}

public static class Screen
{
    public static int width { get; set; } = 1280;
    public static int height { get; set; } = 720;
    public static float dpi { get; set; } = 160;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine("Log: " + message);
    public static void LogError(object message) => Console.WriteLine("Error: " + message);
}

public static class LayerMask
{
    static readonly Dictionary<string, int> layers = new Dictionary<string, int>
    { ["Default"] = 0, ["TransparentFX"] = 1, ["Ignore Raycast"] = 2, ["Water"] = 4, ["UI"] = 5, ["SolidDoor"] = 8 };
    public static int NameToLayer(string layerName)
    {
        if (layerName == null) return -1;
        // An unknown name is given a new number here, first 9, then 10; Unity returns -1 for it.
        if (!layers.TryGetValue(layerName, out int l)) layers[layerName] = l = layers.Values.Max() + 1;
        return l;
    }
}
