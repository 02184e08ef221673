// Stand-in for the Unity engine: physics, rendering, audio, camera, animation and Android bridge parts (state only).
using System;

namespace UnityEngine;
public enum ForceMode { VelocityChange = 2, Acceleration = 5 }
public enum RigidbodyConstraints { None = 0, FreezeAll = 126 }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true;
    public RigidbodyConstraints constraints;
    /// <summary>
    /// Velocity changes at once when this is called, with Acceleration scaled by
    /// Time.fixedDeltaTime. Unity applies forces during its next physics step instead, and it also
    /// has Force and Impulse modes, which this enum lacks.
    /// </summary>
    public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Acceleration ? force * Time.fixedDeltaTime : force;
}

public class Collider : Behaviour
{
    public bool isTrigger;
    public Rigidbody attachedRigidbody => gameObject.GetComponentInParent<Rigidbody>();
}
public class BoxCollider : Collider { }
public class SphereCollider : Collider { }

public class Collision
{
    public GameObject gameObject { get; }
    public Collision(GameObject other) { gameObject = other; }
}

public class Texture : Object { }
public class Texture2D : Texture { }

public class Material : Object
{
    public Texture mainTexture;
}

public class Renderer : Behaviour
{
    [SerializeField] Material mat;
    public Material sharedMaterial { get => mat ?? (mat = new Material { name = "Material" }); set => mat = value; }
}

public class AudioClip : Object
{
    public int samples, frequency = 44100;
    public float length => frequency > 0 ? samples / (float)frequency : 0;
    internal static AudioClip FromWav(byte[] b)
    {
        var c = new AudioClip();
        if (b.Length < 44 || b[0] != 'R' || b[8] != 'W') return c;
        int ch = BitConverter.ToInt16(b, 22), bits = BitConverter.ToInt16(b, 34);
        c.frequency = BitConverter.ToInt32(b, 24);
        for (int i = 12; i + 8 <= b.Length; i += 8 + Math.Max(0, BitConverter.ToInt32(b, i + 4)))
            if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a')
                c.samples = ch * bits > 0 ? BitConverter.ToInt32(b, i + 4) / (ch * bits / 8) : 0;
        return c;
    }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1;
    public bool loop;
    bool playing;
    float started;
    public bool isPlaying => playing && clip != null && (loop || Time.time <= started + clip.length);
    public int timeSamples => isPlaying ? (int)((Time.time - started) * clip.frequency) % Math.Max(1, clip.samples) : 0;
    public void Play() { playing = true; started = Time.time; }
    public void Stop() => playing = false;
}

public class Camera : Behaviour
{
    // No renderer: the screen is the world's x,y plane at z 0, as UICamera's touch positions are.
    public Vector3 ScreenToWorldPoint(Vector3 position) => new Vector3(position.x, position.y, 0);
    public static Camera main
    {
        get
        {
            Camera any = null;
            foreach (var g in EngineHost.all)
                if (g.activeInHierarchy)
                    foreach (var c in g.comps)
                        if (c is Camera k && k.enabled)
                        {
                            if (g.tag == "MainCamera") return k;
                            any = any ?? k;
                        }
            // When no enabled camera is tagged MainCamera, this returns the first enabled camera
            // of any tag, while Unity's Camera.main returns null in that case.
            return any;
        }
    }
}

public class Animation : Behaviour { }

public class ParticleSystem : Component
{
    public bool isPlaying { get; private set; }
    public void Play() => isPlaying = true;
}

public class Light : Behaviour { }

public class AndroidJavaClass
{
    readonly string className;
    public AndroidJavaClass(string className) { this.className = className; }
    public void CallStatic(string methodName, params object[] args) =>
        Console.WriteLine("Android: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
    public void Dispose() { }
}
