// A plain stand-in for the Unity engine: only what src/ and example/ call; no rendering or collision detection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public string name => gameObject.name;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    public static void print(object message) => Console.Error.WriteLine(message);
}

public class GameObject
{
    public static List<GameObject> scene = new();
    public string name, tag;
    public Transform transform;
    private List<Component> components = new();

    public GameObject(string name, string tag = null)
    {
        this.name = name;
        this.tag = tag;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public static GameObject Find(string name) => scene.Find(g => g.name == name);

    public void SendMessage(string methodName, object value)
    {
        // A component without the method is skipped silently, while Unity's SendMessage by default
        // logs an error when nothing receives it.
        foreach (var component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, value == null ? null : new[] { value });
    }
}

public class Transform : Component
{
    /// <summary>
    /// Positions are stored per object, so a child does not move with its parent, unlike Unity.
    /// </summary>
    public Vector3 position, eulerAngles;
    public Transform parent;
    private List<Transform> children => GameObject.scene.Select(g => g.transform).Where(t => t.parent == this).ToList();
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v * (max / v.magnitude) : v;
    public override string ToString() => $"({x:0.###}, {y:0.###}, {z:0.###})";
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public float magnitude => ((Vector3)this).magnitude;
    public static Vector2 operator +(Vector2 a, Vector2 b) => (Vector3)a + (Vector3)b;
    public static Vector2 ClampMagnitude(Vector2 v, float max) => Vector3.ClampMagnitude(v, max);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public enum ForceMode2D { Impulse }

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force;
}

public class Animator : Component
{
    public Dictionary<string, object> values = new();
    public void SetFloat(string name, float value) => values[name] = value;
    public void SetBool(string name, bool value) => values[name] = value;
}

public class PlatformEffector2D : Component { public float rotationalOffset; }

public class Collider2D : Component { }

public class Collision2D { public Transform transform; }

public enum KeyCode { Space, Q, E, W, S }

// Fed by example/: the Horizontal axis, the keys held, and those first held this frame.
public static class Input
{
    public static float horizontal;
    public static HashSet<KeyCode> held = new(), down = new();
    /// <summary>
    /// The axis name is ignored, so every axis returns the same value.
    /// </summary>
    public static float GetAxis(string axisName) => horizontal;
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

/// <summary>
/// Fixed at 0.02 here, unlike Unity, which measures each frame's time.
/// </summary>
public static class Time { public static float deltaTime = 0.02f; }
