// Stand-in for the Unity engine: GameObject (components, activation, tags, messages).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;
public sealed class GameObject : Object
{
    internal List<Component> comps = new();
    internal bool template, dontDestroy, self = true;
    public Transform transform { get; }
    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }

    public GameObject() : this("New Game Object") { }
    public GameObject(string name)
    {
        this.name = name;
        template = Prefab.loading > 0;
        transform = new Transform();
        transform.go = this;
        comps.Add(transform);
        if (!template) EngineHost.all.Add(this);
    }

    public bool activeSelf => self;
    public bool activeInHierarchy => self && (transform.p is null || transform.p.go.activeInHierarchy);
    public bool active { get => self; set => SetActive(value); }
    public void SetActive(bool value)
    {
        if (self == value) return;
        self = value;
        EngineHost.RefreshTree(this);
    }
    public void SetActiveRecursively(bool state)
    {
        foreach (var t in transform.Tree()) t.go.self = state;
        EngineHost.RefreshTree(this);
    }
    public bool CompareTag(string t) => tag == t;

    public T GetComponent<T>()
    {
        foreach (var c in comps) if (c is T t) return t;
        return default;
    }
    public Component GetComponent(Type type) => comps.FirstOrDefault(type.IsInstanceOfType);
    public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
        transform.Tree().Where(t => includeInactive || t.go.activeInHierarchy).SelectMany(t => t.go.comps.OfType<T>()).ToArray();
    /// <summary>
    /// Unlike Unity, whose GetComponentInParent by default skips components on inactive
    /// GameObjects, this walk up the parent chain returns the first match whether or not its object
    /// is active.
    /// </summary>
    public T GetComponentInParent<T>()
    {
        for (var t = transform; t != null; t = t.p)
        {
            var c = t.go.GetComponent<T>();
            if (c != null) return c;
        }
        return default;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type)
    {
        if (type == typeof(Transform)) return transform;
        var c = (Component)Activator.CreateInstance(type, true);
        c.go = this;
        comps.Add(c);
        EngineHost.Refresh(c);
        return c;
    }

    public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
    {
        if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver && activeInHierarchy)
            Debug.LogError("SendMessage " + methodName + " has no receiver!");
    }
    public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
    internal bool Deliver(string methodName, object value)
    {
        if (destroyed || template || !activeInHierarchy) return false;
        bool any = false;
        foreach (var c in comps.ToArray())
            if (c is MonoBehaviour m && !m.destroyed && EngineHost.Call(m, methodName, value) != EngineHost.Missing) any = true;
        return any;
    }
}
