// A plain stand-in for the Unity engine, not Unity rebuilt: only the members that src/, the example
// and the tests call. Scene.Step(deltaTime) plays one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // The copy keeps the original's name, unlike Unity, which adds a (Clone) suffix, and the
        // rotation argument is ignored.
        var copy = new GameObject(original.name);
        copy.transform.position = position;
        foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var copy = Instantiate(original, original.transform.position, Quaternion.identity);
        copy.transform.parent = parent;
        return copy;
    }

    public static void Destroy(GameObject obj, float t) => Scene.destroys.Add((Time.time + t, obj));
}

public class GameObject : Object
{
    public string name;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    // A prefab is not in the scene: it gets no Start or Update, and Find does not see it.
    public GameObject(string name, bool prefab = false)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        if (!prefab) Scene.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Scene.objects.Find(o => o.name == name);
}

public class Component : Object
{
    internal bool started;

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject go)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = go;
        return c;
    }
}

public class Transform : Component
{
    public Transform parent;
    public Vector3 position;
}

public class MonoBehaviour : Component
{
    public void Invoke(string methodName, float time) => Scene.invokes.Add((Time.time + time, this, methodName));
}

public static class Scene
{
    public static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(float due, MonoBehaviour target, string method)> invokes = new();
    internal static readonly List<(float due, GameObject target)> destroys = new();

    public static void Clear()
    {
        objects.Clear();
        invokes.Clear();
        destroys.Clear();
        Time.time = 0;
    }

    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
        foreach (var b in behaviours.Where(b => !b.started))
        {
            b.started = true;
            Call(b, "Start");
        }
        foreach (var b in behaviours) Call(b, "Update");
        foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
        {
            invokes.Remove(i);
            if (objects.Contains(i.target.gameObject)) Call(i.target, i.method);
        }
        foreach (var d in destroys.Where(d => d.due <= Time.time).ToList())
        {
            destroys.Remove(d);
            // Only the target leaves the scene, unlike Unity, which also destroys its children.
            objects.Remove(d.target);
        }
    }

    static void Call(MonoBehaviour b, string method)
    {
        var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
        try { m?.Invoke(b, null); }
        catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
    }
}

public static class Time
{
    public static float deltaTime, time;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public record struct Vector3(float x, float y, float z)
{
    /// <summary>
    /// Prints with default float formatting, unlike Unity, which rounds to a fixed number of
    /// decimals.
    /// </summary>
    public override string ToString() => $"({x}, {y}, {z})";
}

public struct Quaternion
{
    public static Quaternion identity;
}

public class Renderer : Component { }

public class MaterialPropertyBlock { }

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }

public class RequireComponentAttribute : Attribute { public RequireComponentAttribute(Type type) { } }
