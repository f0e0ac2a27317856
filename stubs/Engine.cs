// Stand-in for the Unity engine: its objects, frames, scenes, input and application, as far as
// the game's scripts and the example that plays the engine's part call them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject copy = GameObject.Copy(original, parent);
        copy.name += "(Clone)";
        return copy;
    }

    /// <summary>
    /// The cast makes a Component argument throw InvalidCastException, unlike Unity, which also
    /// destroys components.
    /// </summary>
    public static void Destroy(Object obj, float t) => Engine.doomed.Add(((GameObject)obj, Engine.time + t));
}

public class GameObject : Object
{
    public string name;
    bool active = true;
    readonly List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    internal IEnumerable<T> InChildren<T>() =>
        components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.InChildren<T>()));

    public void SendMessage(string methodName, object value) => Array.ForEach(GetComponents<MonoBehaviour>(), b => b.Call(methodName, value));

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    internal static GameObject Copy(GameObject original, Transform parent)
    {
        GameObject copy = new GameObject(original.name) { active = original.active };
        copy.transform.parent = parent;
        copy.transform.localPosition = original.transform.localPosition;
        copy.transform.localRotation = original.transform.localRotation;
        foreach (Component component in original.components.Where(c => !(c is Transform)))
        {
            // MemberwiseClone is shallow, so fields still point to the original's objects. Unity
            // instead remaps references within the copied hierarchy.
            Component clone = (Component)component.Copy();
            clone.gameObject = copy;
            // Awake and Start of the copy wait for the next frame, unlike Unity, which calls Awake
            // during Instantiate.
            clone.awoken = clone.started = false;
            copy.components.Add(clone);
        }
        foreach (Transform child in original.transform.children)
        {
            Copy(child.gameObject, copy.transform);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool awoken, started;

    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.InChildren<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => gameObject.InChildren<T>().ToArray();
    internal object Copy() => MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal void Call(string name, object value = null)
    {
        MethodInfo method = GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method == null || !gameObject.activeInHierarchy)
        {
            return;
        }
        try
        {
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
        catch (Exception e)
        {
            Debug.Log(e.InnerException ?? e);
        }
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    Transform parentTransform;
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Transform GetChild(int index) => children[index];
    public Vector3 InverseTransformPoint(Vector3 position) => Quaternion.Inverse(rotation) * (position - this.position);

    public void Translate(Vector3 translation) => position += rotation * translation;
    public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation *= Quaternion.Euler(xAngle, yAngle, zAngle);
}

/// <summary>The frame loop: one Frame is 0.02 s of game time, scaled by Time.timeScale.</summary>
public static class Engine
{
    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<(GameObject gameObject, float time)> doomed = new List<(GameObject, float)>();
    internal static float time;

    public static void Frame()
    {
        if (SceneManager.pending >= 0)
        {
            objects.Clear();
            doomed.Clear();
            int index = SceneManager.pending;
            SceneManager.pending = -1;
            SceneManager.buildScenes[index]();
        }
        time += 0.02f * Time.timeScale;
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
        {
            behaviour.awoken = true;
            behaviour.Call("Awake");
        }
        foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        // Exactly one FixedUpdate runs per frame whenever timeScale is above 0. Unity instead runs
        // fewer or more fixed steps as timeScale changes.
        if (Time.timeScale > 0)
        {
            Time.deltaTime = 0.02f;
            Send("FixedUpdate");
        }
        Time.deltaTime = 0.02f * Time.timeScale;
        Send("Update");
        Send("LateUpdate");
        // No OnDestroy or OnDisable is sent, unlike Unity. The objects are only dropped from the
        // list.
        foreach (var dead in doomed.Where(d => d.time <= time).ToList())
        {
            doomed.Remove(dead);
            dead.gameObject.transform.parent = null;
            Remove(dead.gameObject);
        }
        Input.keysDown.Clear();
    }

    static MonoBehaviour[] Behaviours() =>
        objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToArray();

    static void Send(string message) => Array.ForEach(Behaviours(), b => b.Call(message));

    static void Remove(GameObject gameObject)
    {
        objects.Remove(gameObject);
        foreach (Transform child in gameObject.transform.children)
        {
            Remove(child.gameObject);
        }
    }
}

public static class Time
{
    public static float deltaTime;
    public static float timeScale = 1;
}

public enum KeyCode
{
    Escape = 27
}

public static class Input
{
    public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
    public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

    public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
}

public static class Application
{
    public static bool quitRequested;

    public static void Quit() => quitRequested = true;
}

public static class Screen
{
    public static int width = 1280;
}

public static class QualitySettings
{
    public static int vSyncCount = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}
