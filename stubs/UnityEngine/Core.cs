// A stand-in for the Unity engine, not the engine: the objects, components and frame loop that
// src/ calls, and Host, which does the engine's part (runs frames) for the example and the tests.
// No physics, rendering or animation: the host sends trigger and animator messages itself.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    private readonly List<(string method, float due)> invokes = new();
    private readonly List<IEnumerator> coroutines = new();

    public void Invoke(string methodName, float time) => invokes.Add((methodName, Host.time + time));

    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext())
            coroutines.Add(routine);
    }

    internal void Call(string method, object argument = null)
    {
        MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
    }

    internal void RunCoroutines()
    {
        if (gameObject.activeInHierarchy)
            coroutines.RemoveAll(routine => !routine.MoveNext());
    }

    internal void RunInvokes()
    {
        foreach (var invoke in invokes.Where(i => i.due <= Host.time).ToList())
        {
            invokes.Remove(invoke);
            Call(invoke.method);
        }
    }
}

public abstract class StateMachineBehaviour : Object
{
    public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
}

public struct AnimatorStateInfo { }

public class GameObject : Object
{
    private readonly List<Component> components = new();
    private bool activeSelf = true;

    public string tag { get; set; } = "Untagged";
    public int layer { get; set; }
    public Transform transform { get; }

    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Host.scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Adds the component and runs its Awake; its UnityEvent fields start empty, not null, as
    /// Unity's serializer leaves them.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.FieldType == typeof(UnityEvent) && field.GetValue(component) == null)
                field.SetValue(component, new UnityEvent());
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    /// <summary>
    /// Calls the named method, private too, on every MonoBehaviour of this object: how the host
    /// delivers OnTriggerEnter2D, OnTriggerStay2D and OnTriggerExit2D.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (MonoBehaviour behaviour in Behaviours.ToList())
            behaviour.Call(methodName, value);
    }

    internal IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>();
}

public class Transform : Component
{
    internal Transform parent;

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public void SetParent(Transform parent)
    {
        Vector3 world = position;
        this.parent = parent;
        position = world;
    }

    public void Translate(float x, float y, float z) => position += new Vector3(x, y, z);
}

/// <summary>
/// Not Unity's: the engine's part. RunFrames runs frames of the given length, each as Unity
/// does: started coroutines advance, due Invokes run, Start runs once before a behaviour's
/// first Update, then Update runs for enabled behaviours on active objects.
/// </summary>
public static class Host
{
    internal static List<GameObject> scene = new();
    internal static float time;

    public static void RunFrames(float deltaTime, int count = 1)
    {
        for (int frame = 0; frame < count; frame++)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> behaviours = Behaviours();
            behaviours.ForEach(behaviour => behaviour.RunCoroutines());
            behaviours.ForEach(behaviour => behaviour.RunInvokes());
            // A scene loaded during the frame replaces the list, so the old scene's behaviours stop.
            List<GameObject> loaded = scene;
            bool Running(MonoBehaviour behaviour) => scene == loaded && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
            behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && Running(b)))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && Running(b)))
                behaviour.Call("Update");
            Input.EndFrame();
        }
    }

    private static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.Behaviours).ToList();
}
