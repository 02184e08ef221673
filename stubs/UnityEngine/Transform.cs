// Stand-in for the Unity engine: Transform (hierarchy and local/world pose).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;
/// <summary>
/// Holds a parent link and a child list per transform and derives world position, rotation and
/// scale by walking up the parent chain, turning world values back into local ones when they are
/// set; SetParent also passes the new parent's template to the moved object and refreshes the tree.
/// </summary>
public enum Space { World, Self }

public sealed class Transform : Component
{
    internal Transform p;
    internal List<Transform> kids = new();
    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    internal IEnumerable<Transform> Tree() => new[] { this }.Concat(kids.ToArray().SelectMany(k => k.Tree())).ToList();

    public Transform parent { get => p; set => SetParent(value, true); }
    public void SetParent(Transform np, bool worldPositionStays = true)
    {
        if (ReferenceEquals(np, p)) return;
        for (var t = np; !(t is null); t = t.p) if (ReferenceEquals(t, this)) return;
        Vector3 wp = position, ws = lossyScale;
        Quaternion wr = rotation;
        p?.kids.Remove(this);
        p = np;
        np?.kids.Add(this);
        if (worldPositionStays)
        {
            position = wp;
            rotation = wr;
            localScale = np is null ? ws : Div(ws, np.lossyScale);
        }
        if (!(np is null) && np.go.template != go.template) EngineHost.SetTemplate(go, np.go.template);
        EngineHost.RefreshTree(go);
    }
    public Transform root => p is null ? this : p.root;
    public int childCount => kids.Count;
    public Transform GetChild(int index) => kids[index];
    public Transform Find(string path)
    {
        Transform t = this;
        foreach (var s in path.Split('/'))
            if (s.Length > 0 && (t = t.kids.Find(k => k.name == s)) is null) return null;
        return t;
    }
    public Transform FindChild(string path) => Find(path);

    public Vector3 position
    {
        get => p is null ? localPosition : p.TransformPoint(localPosition);
        set => localPosition = p is null ? value : p.InverseTransformPoint(value);
    }
    public Quaternion rotation
    {
        get => p is null ? localRotation : p.rotation * localRotation;
        set => localRotation = p is null ? value : Quaternion.Inverse(p.rotation) * value;
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
    public Vector3 lossyScale => p is null ? localScale : Vector3.Scale(p.lossyScale, localScale);
    public Vector3 forward => rotation * Vector3.forward;

    static Vector3 Div(Vector3 a, Vector3 b) =>
        new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
    public Vector3 TransformPoint(Vector3 v)
    {
        v = localPosition + localRotation * Vector3.Scale(localScale, v);
        return p is null ? v : p.TransformPoint(v);
    }
    public Vector3 InverseTransformPoint(Vector3 v)
    {
        if (!(p is null)) v = p.InverseTransformPoint(v);
        return Div(Quaternion.Inverse(localRotation) * (v - localPosition), localScale);
    }
    public Vector3 TransformDirection(Vector3 d) => rotation * d;

    public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
    public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
    void Turn(Quaternion q, Space s)
    {
        if (s == Space.Self) localRotation = localRotation * q;
        else rotation = q * rotation;
    }
    public void Translate(Vector3 t, Space relativeTo = Space.Self) =>
        position += relativeTo == Space.Self ? TransformDirection(t) : t;
    public void LookAt(Transform target) => LookAt(target.position);
    public void LookAt(Vector3 worldPosition)
    {
        var d = worldPosition - position;
        if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d);
    }
}
