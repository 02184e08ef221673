// Stand-in for the Unity engine: Resources (text prefabs, textures, clips), Instantiate's deep copy and JsonUtility.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.Json;

namespace UnityEngine;
public static class Resources
{
    internal static Dictionary<string, Object> cache = new();
    /// <summary>
    /// Assets are read from disk under Assets/Resources at call time, trying .prefab, then .png,
    /// then .wav. Any other kind gives null, and a .png yields a bare Texture2D whose image file is
    /// never read. Unity loads these from built assets and supports many more types.
    /// </summary>
    public static Object Load(string path)
    {
        if (cache.TryGetValue(path, out var o)) return o;
        string f = Path.Combine("Assets", "Resources", path);
        if (File.Exists(f + ".prefab")) return Prefab.Parse(f + ".prefab", path);
        if (File.Exists(f + ".png")) o = new Texture2D();
        else if (File.Exists(f + ".wav")) o = AudioClip.FromWav(File.ReadAllBytes(f + ".wav"));
        else return null;
        o.name = Path.GetFileName(path);
        return cache[path] = o;
    }
}

static class Prefab
{
    internal static int loading;
    const BindingFlags All = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

    internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
    {
        if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
        var src = original as GameObject ?? (original as Component)?.gameObject;
        if (src is null)
        {
            // MemberwiseClone is a shallow copy, so reference-type fields are shared between the
            // original and the clone. Unity's Instantiate of a non-GameObject asset copies its
            // serialized data instead.
            var o = original.Copy();
            o.name += "(Clone)";
            return o;
        }
        var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
        EngineHost.suspend++;
        GameObject copy;
        try
        {
            copy = CopyTree(src, null, map);
            foreach (var kv in map.ToList())
                if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
            copy.name = src.name + "(Clone)";
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
        }
        finally { EngineHost.suspend--; }
        EngineHost.RefreshTree(copy);
        return original is GameObject ? copy : (Object)map[original];
    }
    static GameObject CopyTree(GameObject s, Transform parent, Dictionary<object, object> map)
    {
        var g = new GameObject(s.name) { tag = s.tag, layer = s.layer, self = s.self };
        Transform st = s.transform, t = g.transform;
        map[s] = g;
        map[st] = t;
        t.localPosition = st.localPosition;
        t.localRotation = st.localRotation;
        t.localScale = st.localScale;
        if (!(parent is null)) { t.p = parent; parent.kids.Add(t); }
        foreach (var c in s.comps) if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
        foreach (var k in st.kids) CopyTree(k.go, t, map);
        return g;
    }
    static void CopyFields(object s, object d, Dictionary<object, object> map, int depth)
    {
        for (var t = s.GetType(); t != null; t = t.BaseType)
            foreach (var f in t.GetFields(All))
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsNotSerialized)
                {
                    var v = CopyValue(f.GetValue(s), map, depth);
                    if (v != Skip) f.SetValue(d, v);
                }
    }
    static readonly object Skip = new object();
    static object CopyValue(object v, Dictionary<object, object> map, int depth)
    {
        if (v == null || v is string || v.GetType().IsValueType) return v;
        if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
        var type = v.GetType();
        if (v is Array a && a.Rank == 1)
        {
            var r = Array.CreateInstance(type.GetElementType(), a.Length);
            for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), map, depth), i);
            return r;
        }
        if (v is IList l && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            var r = (IList)Activator.CreateInstance(type);
            foreach (var x in l) r.Add(CopyValue(x, map, depth));
            return r;
        }
        if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && type.Assembly != typeof(object).Assembly && depth < 10)
        {
            var r = Activator.CreateInstance(type, true);
            CopyFields(v, r, map, depth + 1);
            return r;
        }
        return Skip;
    }

    internal static GameObject Parse(string file, string key)
    {
        var stack = new List<GameObject>();
        var fields = new List<(Component c, string k, string v, int line)>();
        GameObject root = null;
        int n = 0;
        loading++;
        try
        {
            foreach (var raw in File.ReadAllLines(file))
            {
                n++;
                var s = raw.Trim();
                if (s.Length == 0 || s[0] == '#') continue;
                int d = (raw.Length - raw.TrimStart().Length) / 2;
                var tok = Split(s, ' ');
                if (s[0] == '+')
                {
                    var type = FindType(tok[0].Substring(1));
                    if (type == null || d == 0 || d > stack.Count) { Debug.LogError(file + ":" + n + ": bad component " + tok[0]); continue; }
                    var c = stack[d - 1].AddComponent(type);
                    foreach (var kv in tok.Skip(1)) fields.Add((c, Key(kv), Val(kv), n));
                    continue;
                }
                var g = new GameObject(Unquote(tok[0]));
                if (d > stack.Count) d = stack.Count;
                if (d == 0)
                {
                    if (root) { Debug.LogError(file + ":" + n + ": second root"); continue; }
                    Resources.cache[key] = root = g;
                }
                else g.transform.SetParent(stack[d - 1].transform, false);
                stack.RemoveRange(d, stack.Count - d);
                stack.Add(g);
                foreach (var kv in tok.Skip(1))
                {
                    string k = Key(kv), v = Val(kv);
                    switch (k)
                    {
                        case "tag": g.tag = Unquote(v); break;
                        case "layer": g.layer = int.Parse(v); break;
                        case "active": g.SetActive(bool.Parse(v)); break;
                        case "pos": g.transform.localPosition = (Vector3)Value(v, typeof(Vector3), root); break;
                        case "rot": g.transform.localEulerAngles = (Vector3)Value(v, typeof(Vector3), root); break;
                        case "scale": g.transform.localScale = (Vector3)Value(v, typeof(Vector3), root); break;
                        default: Debug.LogError(file + ":" + n + ": unknown key " + k); break;
                    }
                }
            }
            foreach (var (c, k, v, line) in fields)
                try { Set(c, k, v, root); }
                catch (Exception e) { Debug.LogError(file + ":" + line + ": " + k + ": " + e.Message); }
        }
        finally { loading--; }
        return root;
    }
    static string Key(string kv) => kv.Split('=')[0];
    static string Val(string kv) => kv.Contains('=') ? kv.Substring(kv.IndexOf('=') + 1) : "true";
    static string Unquote(string s) => s.Length >= 2 && s[0] == '"' && s[s.Length - 1] == '"' ? s.Substring(1, s.Length - 2) : s;
    static List<string> Split(string s, char sep)
    {
        var r = new List<string>();
        var b = new StringBuilder();
        bool q = false;
        foreach (char ch in s + sep)
        {
            if (ch == '"') q = !q;
            if (ch != sep || q) { b.Append(ch); continue; }
            if (sep != ' ' || b.Length > 0) r.Add(b.ToString());
            b.Clear();
        }
        return r;
    }

    static readonly Dictionary<string, Type> types = new();
    static Type FindType(string name)
    {
        if (types.TryGetValue(name, out var t)) return t;
        var me = typeof(Object).Assembly;
        foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            if (a == me || a.GetReferencedAssemblies().Any(r => r.Name == me.GetName().Name))
                foreach (var x in a.GetTypes())
                    if (x.Name == name && typeof(Component).IsAssignableFrom(x)) return types[name] = x;
        return null;
    }
    static void Set(Component c, string k, string v, GameObject root)
    {
        for (var t = c.GetType(); t != null; t = t.BaseType)
        {
            var f = t.GetField(k, All);
            if (f != null) { f.SetValue(c, Value(v, f.FieldType, root)); return; }
            var p = t.GetProperty(k, All);
            if (p != null && p.CanWrite) { p.SetValue(c, Value(v, p.PropertyType, root)); return; }
        }
        throw new MissingFieldException(c.GetType().Name, k);
    }
    static object Value(string v, Type t, GameObject root)
    {
        if (t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
        {
            var et = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
            var items = v.Length == 0 ? new List<string>() : Split(v, '|');
            var a = Array.CreateInstance(et, items.Count);
            for (int i = 0; i < items.Count; i++) a.SetValue(Value(items[i], et, root), i);
            return t.IsArray ? a : Activator.CreateInstance(t, a);
        }
        if (v == "null") return null;
        if (v.StartsWith("\"")) v = Unquote(v);
        else if (v.StartsWith("@") || v.StartsWith("$"))
        {
            var o = v[0] == '$' ? Resources.Load(v.Substring(1)) : v == "@." ? root : root.transform.Find(v.Substring(1))?.gameObject;
            if (o is null) throw new ArgumentException("no object " + v);
            return t.IsInstanceOfType(o) ? o : o is GameObject g ? g.GetComponent(t) ?? throw new ArgumentException("no " + t.Name + " on " + v) : null;
        }
        if (t == typeof(string) || t == typeof(object)) return v;
        if (t.IsEnum) return Enum.Parse(t, v);
        if (t == typeof(Vector3) || t == typeof(Vector2) || t == typeof(Color))
        {
            var f = v.Split(',').Select(x => float.Parse(x, CultureInfo.InvariantCulture)).Concat(new[] { 0f, 0f, 1f }).ToArray();
            if (t == typeof(Vector2)) return new Vector2(f[0], f[1]);
            return t == typeof(Vector3) ? new Vector3(f[0], f[1], f[2]) : (object)new Color(f[0], f[1], f[2], v.Count(ch => ch == ',') > 2 ? f[3] : 1);
        }
        return Convert.ChangeType(v, t, CultureInfo.InvariantCulture);
    }
}

public static class JsonUtility
{
    /// <summary>
    /// System.Text.Json with IncludeFields writes public fields and public properties, but not
    /// private [SerializeField] fields. Unity's JsonUtility writes public and [SerializeField]
    /// fields and skips properties, so the JSON output can differ in its members.
    /// </summary>
    static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
    public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}
