// Stand-in for the Unity engine: Object, Component, Behaviour, MonoBehaviour, attributes and yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;
public class Object
{
    internal bool destroyed;
    string _name = "";
    public virtual string name { get => _name; set => _name = value; }

    public static bool operator ==(Object a, Object b)
    {
        bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
        return an || bn ? an && bn : ReferenceEquals(a, b);
    }
    public static bool operator !=(Object a, Object b) => !(a == b);
    public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
    public override bool Equals(object o) => ReferenceEquals(this, o) || (o == null && destroyed);
    public override int GetHashCode() => base.GetHashCode();
    public override string ToString() => name + " (" + GetType().Name + ")";
    internal Object Copy() => (Object)MemberwiseClone();

    public static Object Instantiate(Object original) => Prefab.Clone(original, null, null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Prefab.Clone(original, position, rotation);
    public static void Destroy(Object o) => EngineHost.Destroy(o);
    /// <summary>
    /// Both Destroy and DestroyImmediate make the same EngineHost.Destroy call here. In Unity,
    /// Destroy waits until after the current Update loop, while DestroyImmediate takes effect at
    /// once.
    /// </summary>
    public static void DestroyImmediate(Object o) => EngineHost.Destroy(o);
    public static void DontDestroyOnLoad(Object o)
    {
        // A child object or component marks its hierarchy's root as kept across loads, whereas
        // Unity's DontDestroyOnLoad acts only on root GameObjects and warns otherwise.
        if ((o as GameObject ?? (o as Component)?.gameObject) is GameObject g) g.transform.root.gameObject.dontDestroy = true;
    }
    public static Object FindObjectOfType(Type t)
    {
        foreach (var g in EngineHost.all)
            if (g.activeInHierarchy)
                foreach (var c in g.comps)
                    if (t.IsInstanceOfType(c)) return c;
        return null;
    }
}

public class Component : Object
{
    internal GameObject go;
    public GameObject gameObject => go;
    public Transform transform => go.transform;
    public override string name { get => go.name; set => go.name = value; }
    public string tag { get => go.tag; set => go.tag = value; }
    public bool CompareTag(string t) => go.tag == t;
    public T GetComponent<T>() => go.GetComponent<T>();
    public T GetComponentInChildren<T>(bool includeInactive = false) => go.GetComponentInChildren<T>(includeInactive);
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
    public T GetComponentInParent<T>() => go.GetComponentInParent<T>();
    public Rigidbody rigidbody => go.GetComponent<Rigidbody>();
    public Collider collider => go.GetComponent<Collider>();
    public Renderer renderer => go.GetComponent<Renderer>();
}

public class Behaviour : Component
{
    [SerializeField] internal bool _enabled = true;
    public bool enabled
    {
        get => _enabled;
        set { if (_enabled != value) { _enabled = value; EngineHost.Refresh(this); } }
    }
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, on, started, dying;
    public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartCo(this, routine);
    public void StopAllCoroutines() => EngineHost.StopCos(this);
    public void Invoke(string methodName, float time) => EngineHost.invokes.Add((this, methodName, Time.time + time));
}

public class YieldInstruction { }

public sealed class Coroutine : YieldInstruction
{
    internal MonoBehaviour owner;
    internal Stack<IEnumerator> stack = new();
    internal object wait;
    internal float until;
    internal int frame;
    internal bool done;
}

public sealed class WaitForSeconds : YieldInstruction
{
    internal float seconds;
    public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public class AsyncOperation : YieldInstruction
{
    public float progress { get; internal set; }
    public bool isDone { get; internal set; }
}

[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
