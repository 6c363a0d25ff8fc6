// Plain stand-in for the Unity engine: the members that the scripts, the example and the tests call,
// plus the engine's own part (scene, frames, messages, coroutines, input) for the example to drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeFieldAttribute : Attribute { }

public class RequireComponent : Attribute
{
    public Type type;
    public RequireComponent(Type type) => this.type = type;
}

// One fixed step a frame; Start before a component's first step; coroutines in game time;
// Destroy at the end of the frame.
public static class Engine
{
    public const float step = 0.02f;
    static float time;
    internal static List<GameObject> scene = new(), destroyed = new();
    static List<(IEnumerator routine, float at)> routines = new();
    static List<Action> later = new();

    public static void Clear()
    {
        scene.Clear(); destroyed.Clear(); routines.Clear(); later.Clear(); time = 0;
    }

    public static void Later(Action action) => later.Add(action);

    internal static object Send(Component c, string message, params object[] args) =>
        c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    internal static void Wake(Component c)
    {
        if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
        Send(c, "OnEnable");
    }

    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, time + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
    }

    internal static Component[] Live() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).ToArray();

    public static void Frame()
    {
        var due = later.ToArray();
        later.Clear();
        foreach (var action in due) action();
        foreach (var c in Live()) if (!c.started) { c.started = true; Send(c, "Start"); }
        foreach (var c in Live()) if (c.started) Send(c, "FixedUpdate");
        foreach (var c in Live()) if (c.started) Send(c, "Update");
        time += step;
        foreach (var r in routines.ToArray()) if (r.at <= time + step / 2) { routines.Remove(r); Resume(r.routine); }
        Input.down.Clear();
        foreach (var g in destroyed.ToArray()) Remove(g);
        destroyed.Clear();
    }

    static void Remove(GameObject g)
    {
        scene.Remove(g);
        foreach (var child in g.transform.children) Remove(child.gameObject);
    }
}

public class Object
{
    public string name;

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        GameObject clone = original.gameObject.Clone(null);
        clone.transform.position = position;
        clone.transform.rotation = rotation;
        // The clone is switched on even when the original is off, unlike Unity, whose clone keeps
        // the original's active state; here the dormant prefab still gives live balls.
        clone.SetActive(true);
        return clone.GetComponent<T>();
    }

    public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();
    public static T[] FindObjectsOfType<T>() where T : Component => Engine.Live().OfType<T>().ToArray();
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }
    internal List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        components.Add(transform = new Transform { gameObject = this });
        Engine.scene.Add(this);
    }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        bool was = activeInHierarchy;
        activeSelf = value;
        // Nothing is sent when an object is switched off, unlike Unity, which calls OnDisable.
        if (!was && activeInHierarchy) Wake();
    }

    void Wake()
    {
        foreach (var c in components.ToArray()) Engine.Wake(c);
        foreach (var child in transform.children.ToArray()) if (child.gameObject.activeSelf) child.gameObject.Wake();
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type type)
    {
        foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Any(r.type.IsInstanceOfType)) AddComponent(r.type);
        var c = (Component)Activator.CreateInstance(type);
        c.gameObject = this;
        components.Add(c);
        if (activeInHierarchy) Engine.Wake(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SendMessage(string methodName, object value)
    {
        // A message that no component answers is dropped silently, unlike Unity's default, which
        // logs an error for a missing receiver.
        foreach (var c in components.ToArray()) Engine.Send(c, methodName, value);
    }

    // A copy with its children and components, field values copied; the root starts inactive.
    internal GameObject Clone(Transform parent)
    {
        var clone = new GameObject(name) { tag = tag, activeSelf = parent != null && activeSelf };
        clone.transform.SetParent(parent);
        clone.transform.position = transform.position;
        clone.transform.rotation = transform.rotation;
        foreach (var c in components.Skip(1))
        {
            var copy = clone.AddComponent(c.GetType());
            for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    f.SetValue(copy, f.GetValue(c));
        }
        foreach (var child in transform.children) child.gameObject.Clone(clone.transform);
        return clone;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    internal bool awoken, started;
    public Transform transform => gameObject.transform;
    public string tag { get => gameObject.tag; set => gameObject.tag = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(string methodName) => Engine.Resume((IEnumerator)Engine.Send(this, methodName));
}

public class WaitForSeconds
{
    internal float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent { get; private set; }
    internal List<Transform> children = new();
    public Transform GetChild(int index) => children[index];
    /// <summary>
    /// Angles are summed as they are, with no wrapping, unlike Unity, whose eulerAngles come back
    /// between 0 and 360.
    /// </summary>
    public void Rotate(Vector3 eulers) => rotation.eulerAngles += eulers;
    public void DetachChildren() { foreach (var c in children.ToArray()) c.SetParent(null); }

    public void SetParent(Transform p)
    {
        parent?.children.Remove(this);
        (parent = p)?.children.Add(this);
    }
}

public enum ForceMode { Force }

public class Rigidbody : Component
{
    public Vector3 velocity;
    public bool useGravity = true, isKinematic;
    Vector3 force;

    public void AddForce(Vector3 f, ForceMode mode) => force += f;

    // The fixed step of a body of mass 1: gravity and forces into velocity, velocity into position.
    void FixedUpdate()
    {
        if (!isKinematic)
        {
            velocity += (force + new Vector3(0, useGravity ? -9.81f : 0, 0)) * Engine.step;
            transform.position += velocity * Engine.step;
        }
        force = new Vector3();
    }
}

public class Collider : Component { }
public class Collision { }

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion Euler(Vector3 euler) => new() { eulerAngles = euler };
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
    public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
}

public struct GradientColorKey
{
    public Color color;
    public float time;
    public GradientColorKey(Color col, float time) => (color, this.time) = (col, time);
}

public struct GradientAlphaKey
{
    public float alpha, time;
    public GradientAlphaKey(float alpha, float time) => (this.alpha, this.time) = (alpha, time);
}

public class Gradient
{
    public GradientColorKey[] colorKeys;
    public GradientAlphaKey[] alphaKeys = { new(1, 0), new(1, 1) };

    // Linear from the first key to the last, which the scripts set at 0 and 1.
    public Color Evaluate(float time)
    {
        // Keys between the first and the last are ignored, unlike Unity, which blends through
        // every key.
        Color a = colorKeys[0].color, b = colorKeys[^1].color;
        float t = Math.Clamp(time, 0, 1), u = 1 - t;
        return new Color(a.r * u + b.r * t, a.g * u + b.g * t, a.b * u + b.b * t, alphaKeys[0].alpha * u + alphaKeys[^1].alpha * t);
    }
}

public class Material : Object { public Color color; }
public class Renderer : Component { public Material material; }
public class TrailRenderer : Component { public Gradient colorGradient; }
public class Mesh : Object { public Vector3[] vertices; public int[] triangles; public Color[] colors; }
public class MeshFilter : Component { public Mesh mesh; }

public class ParticleSystem : Component
{
    public class MainModule { public Gradient startColor; }
    public MainModule main { get; } = new();
}

public class AudioClip : Object { }
public class Sprite : Object { }

// The sound device's stand-in: playing prints the clip and the volume.
public class AudioSource : Component
{
    public AudioClip clip;
    public float volume = 1;
    public void Play() => Console.WriteLine($"[sound] {clip?.name} (volume {volume})");
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

// Kept in a text file, one key=value a line: the file that PLAYERPREFS_FILE names, else playerprefs.txt.
public static class PlayerPrefs
{
    static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

    static Dictionary<string, string> Read() => !File.Exists(FilePath) ? new()
        : File.ReadAllLines(FilePath).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]);

    public static int GetInt(string key, int defaultValue) => Read().TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;

    public static void SetInt(string key, int value)
    {
        var all = Read();
        all[key] = value.ToString();
        // Each SetInt rewrites the file at once, unlike Unity, which keeps changes in memory until
        // PlayerPrefs.Save or quitting.
        File.WriteAllLines(FilePath, all.Select(p => p.Key + "=" + p.Value));
    }
}

public static class Random
{
    static System.Random rng = new();
    public static void InitState(int seed) => rng = new System.Random(seed);
    public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
    public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
}

public enum KeyCode { Escape }

// A key or button that the example presses is down for the next frame only.
public static class Input
{
    internal static HashSet<object> down = new();
    public static void Press(object key) => down.Add(key);
    public static bool GetMouseButtonDown(int button) => down.Contains(button);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class Social
{
    public static SocialPlatforms.ISocialPlatform Active;
    public static SocialPlatforms.ILocalUser localUser => Active.localUser;
    public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
}
