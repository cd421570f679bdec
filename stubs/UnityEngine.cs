// A plain stand-in for the Unity engine: it holds what is set on it and draws, sounds and simulates
// nothing (the host says what touches what). A 2D rotation is kept as its angle about z.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Start is sent here at once, while Unity calls it later, before the copy's first Update.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.tag);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (var component in original.components.Skip(1))
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        copy.SendMessage("Start");
        return copy;
    }

    /// <summary>
    /// Removal is immediate here; Unity destroys at the end of the frame.
    /// </summary>
    public static void Destroy(GameObject obj) => GameObject.scene.Remove(obj);
}

public class GameObject : Object
{
    public static List<GameObject> scene = new();
    internal List<Component> components = new();
    public string tag;
    public Transform transform;
    public bool activeSelf = true;

    /// <summary>
    /// The argument becomes the tag; in Unity it is the name, and the tag starts as Untagged.
    /// </summary>
    public GameObject(string tag)
    {
        this.tag = tag;
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Inactive objects are found too, unlike Unity, which returns only active ones.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) => scene.Find(o => o.tag == tag);

    public void SendMessage(string methodName, object value = null)
    {
        foreach (var component in components.ToList())
        {
            var method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    static List<(MonoBehaviour owner, IEnumerator routine)> running = new();

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) running.Add((this, routine));
    }

    // Resumes the coroutines whose wait is over; those of removed objects stop.
    public static void ResumeCoroutines()
    {
        running.RemoveAll(r => !GameObject.scene.Contains(r.owner.gameObject));
        foreach (var r in running.ToList())
            if (Time.time >= ((WaitForSeconds)r.routine.Current).until && !r.routine.MoveNext())
                running.Remove(r);
    }
}

public class WaitForSeconds
{
    public float until;
    public WaitForSeconds(float seconds) => until = Time.time + seconds;
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation;
    public Transform parent;
    public Vector3 localEulerAngles { get => new(0, 0, rotation.z); set => rotation.z = value.z; }
    public Vector3 up => new(-MathF.Sin(rotation.z / Mathf.Rad2Deg), MathF.Cos(rotation.z / Mathf.Rad2Deg), 0);
    public void SetParent(Transform p) => parent = p;
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    public float z;
    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new() { z = z };
    public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}

public static class Time { public static float time; }

public static class Input
{
    public static bool mouseDown;
    public static bool GetMouseButtonDown(int button) => mouseDown;
}

public static class AudioListener { public static float volume = 1; }

public static class PlayerPrefs
{
    /// <summary>
    /// Values live in memory only; Unity saves them between runs.
    /// </summary>
    static Dictionary<string, float> values = new();
    public static float GetFloat(string key) => values.GetValueOrDefault(key);
    public static void SetFloat(string key, float value) => values[key] = value;
}

public enum RigidbodyType2D { Dynamic, Kinematic }

public class Rigidbody2D : Component
{
    public RigidbodyType2D bodyType;
    public Vector3 velocity;
    /// <summary>
    /// Force goes straight into velocity, without the mass or time step Unity applies.
    /// </summary>
    public void AddForce(Vector3 force) => velocity += force;
}

public class Animator : Component
{
    public Dictionary<string, bool> values = new();
    public void SetBool(string name, bool value) => values[name] = value;
    public void SetTrigger(string name) => values[name] = true;
}

public class ParticleSystem : Component { public bool enableEmission; }

public class AudioSource : Component
{
    public bool mute, played;
    public void Play() => played = true;
}

public class Collision2D { public GameObject gameObject; }
