// Stand-in for the Unity engine, with only the members the scripts, the host and the tests call: frames, time, input, objects, simple physics. It draws nothing, plays no sound and pushes no bodies apart.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    internal virtual bool Dead => destroyed;

    public static bool operator ==(Object a, Object b) => (object)a == b || (a is null || a.Dead) && (b is null || b.Dead);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// This stub removes the object at once, in the middle of a frame; Unity waits until the end of
    /// the current frame.
    /// </summary>
    public static void Destroy(GameObject obj)
    {
        obj.destroyed = true;
        GameObject.all.Remove(obj);
    }

    /// <summary>
    /// With a parent, the copy is placed at the parent's position and never follows it afterwards,
    /// because nothing here moves children with their parent transform; in Unity a child moves with
    /// its parent.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent = null)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, activeSelf = original.activeSelf };
        copy.transform.position = (parent ?? original.transform).position;
        copy.transform.parent = parent;
        foreach (var component in original.components)
            copy.components.Add(component.CopyTo(copy));
        return copy;
    }
}

public class GameObject : Object
{
    public static List<GameObject> all = new();
    public string name;
    public string tag = "Untagged";
    public bool activeSelf = true;
    public Transform transform = new();
    public List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
    }

    public GameObject gameObject => this;
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;
    internal override bool Dead => gameObject.Dead;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject obj)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = obj;
        copy.started = false;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    internal Dictionary<string, (double due, float rate)> repeating = new();

    internal void Send(string message, params object[] args) =>
        GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    public void InvokeRepeating(string methodName, float time, float repeatRate) => repeating[methodName] = (Engine.time + time, repeatRate);
    public void CancelInvoke(string methodName) => repeating.Remove(methodName);
}

public static class Engine
{
    internal static double time;
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Frame(params KeyCode[] keys)
    {
        Input.last = Input.held;
        Input.held = new(keys);
        time += Time.deltaTime;
        // A new copy gets Awake only when a frame begins, together with Start; Unity calls Awake
        // inside Instantiate.
        var fresh = Behaviours().Where(b => !b.started).ToList();
        fresh.ForEach(b => b.Send("Awake"));
        fresh.ForEach(b => { b.started = true; b.Send("Start"); });
        if (Time.timeScale > 0)
        {
            Each("FixedUpdate");
            Physics(Time.deltaTime);
        }
        Each("Update");
        foreach (var b in Behaviours())
            foreach (var (name, (due, rate)) in b.repeating.ToList())
                if (due <= time + 0.001 && b != null)
                {
                    b.repeating[name] = (due + rate, rate);
                    b.Send(name);
                }
        Each("LateUpdate");
    }

    static List<MonoBehaviour> Behaviours() =>
        GameObject.all.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    static void Each(string message)
    {
        foreach (var b in Behaviours())
            if (b.started && b != null && b.gameObject.activeSelf)
                b.Send(message);
    }

    static void Physics(float dt)
    {
        var live = GameObject.all.Where(o => o.activeSelf).ToList();
        foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(r => r != null))
            body.Step(dt);
        var colliders = live.Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        foreach (var a in colliders)
            foreach (var b in colliders)
                if (a != b && (a.GetComponent<Rigidbody2D>() != null || b.GetComponent<Rigidbody2D>() != null) && a.Overlaps(b) && now.Add((a, b)) && !touching.Contains((a, b)))
                    foreach (var behaviour in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                        if (behaviour != null && b != null)
                            behaviour.Send("OnCollisionEnter2D", new Collision2D { collider = b, gameObject = b.gameObject });
        touching = now;
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) => (this.x, this.y) = (x, y);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);

    public static float Distance(Vector3 a, Vector3 b) =>
        (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        if (distance <= maxDistanceDelta)
            return target;
        float k = maxDistanceDelta / distance;
        return new(current.x + (target.x - current.x) * k, current.y + (target.y - current.y) * k, current.z + (target.z - current.z) * k);
    }
}

public struct Color
{
    public float a;
}

public class Transform
{
    public Vector3 position;
    public Vector3 eulerAngles;
    public Transform parent;
    public void Rotate(float x, float y, float z) => eulerAngles = new(eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
}

public enum RigidbodyType2D { Dynamic, Kinematic, Static }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public RigidbodyType2D bodyType;
    public float gravityScale = 1;
    public float mass = 1;
    Vector2 force;

    public void AddForce(Vector2 f) => force = new(force.x + f.x, force.y + f.y);

    internal void Step(float dt)
    {
        if (bodyType == RigidbodyType2D.Dynamic)
            velocity = new(velocity.x + force.x / mass * dt, velocity.y + (force.y / mass - 9.81f * gravityScale) * dt);
        force = new();
        if (bodyType != RigidbodyType2D.Static)
            transform.position = new(transform.position.x + velocity.x * dt, transform.position.y + velocity.y * dt, transform.position.z);
    }
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);

    internal bool Overlaps(Collider2D other) =>
        Math.Abs(transform.position.x - other.transform.position.x) * 2 < size.x + other.size.x &&
        Math.Abs(transform.position.y - other.transform.position.y) * 2 < size.y + other.size.y;
}

public class Collision2D
{
    public Collider2D collider;
    public GameObject gameObject;
}

public class SpriteRenderer : Component
{
    public Color color;
}

public class Animator : Component
{
    public Dictionary<string, float> floats = new();
    public HashSet<string> triggers = new();
    public void SetFloat(string name, float value) => floats[name] = value;
    public void SetTrigger(string name) => triggers.Add(name);
    public void ResetTrigger(string name) => triggers.Remove(name);
}

public static class Random
{
    static System.Random random = new();
    public static void InitState(int seed) => random = new(seed);
    public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
}

public static class Time
{
    public static float timeScale = 1;
    /// <summary>
    /// Each frame counts as a fixed 0.02 s at time scale 1, whatever the real time; Unity measures
    /// the real time between frames.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public enum KeyCode { A, D, Space, Escape }

public static class Input
{
    internal static HashSet<KeyCode> held = new(), last = new();
    public static bool anyKeyDown => held.Except(last).Any();
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKey(string name) => GetKey(Enum.Parse<KeyCode>(name, true));
    public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !last.Contains(key);
}

public static class Application
{
    public static bool isPlaying = true;
    public static void Quit() => isPlaying = false;
}
