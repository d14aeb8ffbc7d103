// A stand-in for the Unity engine: the time, input, screen, asset, audio, 2D physics and animator
// members that src/ calls, plus the Input and Physics2D calls a host needs. Nothing here simulates
// physics, animation, sound or rendering; it only keeps the state that is set.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public enum KeyCode { E }

/// <summary>
/// Axes and held buttons keep the value the host sets; Press makes GetButtonDown or GetKeyDown
/// true for the next frame only.
/// </summary>
public static class Input
{
    private static readonly Dictionary<string, float> axes = new();
    private static readonly HashSet<string> held = new();
    private static readonly HashSet<object> pressed = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButton(string buttonName) => held.Contains(buttonName);
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

    public static void SetAxis(string axisName, float value) => axes[axisName] = value;

    public static void SetButton(string buttonName, bool down)
    {
        if (down) held.Add(buttonName); else held.Remove(buttonName);
    }

    public static void Press(string buttonName) => pressed.Add(buttonName);
    public static void Press(KeyCode key) => pressed.Add(key);

    internal static void EndFrame() => pressed.Clear();
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public static class Random
{
    private static readonly System.Random random = new();

    public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
}

public static class Screen
{
    public static int width { get; private set; } = 1920;
    public static int height { get; private set; } = 1080;

    public static void SetResolution(int width, int height, bool fullscreen)
    {
        Screen.width = width;
        Screen.height = height;
    }
}

public struct LayerMask
{
    /// <summary>The layer's index in the project's ProjectSettings/TagManager.asset, or -1.</summary>
    public static int NameToLayer(string layerName)
    {
        string[] lines = File.ReadAllLines(Path.Combine(System.AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
        List<string> layers = lines.SkipWhile(l => l.Trim() != "layers:").Skip(1)
            .TakeWhile(l => l.TrimStart().StartsWith("-")).Select(l => l.Trim().TrimStart('-').Trim()).ToList();
        return layers.IndexOf(layerName);
    }
}

public static class Resources
{
    /// <summary>Finds path.* in the Resources folder beside the program; null when there is none.</summary>
    public static T Load<T>(string path) where T : Object, new()
    {
        string folder = Path.Combine(System.AppContext.BaseDirectory, "Resources");
        bool found = Directory.Exists(folder) && Directory.GetFiles(folder, path + ".*").Length > 0;
        return found ? new T { name = path } : null;
    }
}

public class WaitForEndOfFrame { }

public class Sprite : Object { }

public class AudioClip : Object { }

public class AudioSource : Behaviour
{
    public AudioClip clip { get; set; }
    public bool isPlaying { get; private set; }

    public void Play() => isPlaying = true;
}

public class SpriteRenderer : Component
{
    public Color color { get; set; } = Color.white;
    public Sprite sprite { get; set; }
}

public class Camera : Behaviour
{
    public float orthographicSize { get; set; } = 5;

    public static Camera main => Host.scene.Where(o => o.activeInHierarchy && o.CompareTag("MainCamera"))
        .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
}

/// <summary>Keeps its parameters; triggers are read with GetBool, as in Unity.</summary>
public class Animator : Behaviour
{
    private readonly Dictionary<int, bool> parameters = new();

    public static int StringToHash(string name) => name.GetHashCode();
    public void SetTrigger(int id) => parameters[id] = true;
    public void SetBool(string name, bool value) => parameters[StringToHash(name)] = value;
    public bool GetBool(string name) => parameters.GetValueOrDefault(StringToHash(name));
}

public enum RigidbodyType2D { Dynamic, Kinematic, Static }

public class Rigidbody2D : Component
{
    public Vector2 velocity { get; set; }
    public bool simulated { get; set; } = true;
    public RigidbodyType2D bodyType { get; set; }
}

public class Collider2D : Behaviour
{
    public bool isTrigger { get; set; }
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size { get; set; } = new Vector2(1, 1);
}

public class Collider : Behaviour { }

public static class Physics2D
{
    private static readonly HashSet<(Collider2D, Collider2D)> ignored = new();

    public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
    {
        ignored.Add((collider1, collider2));
        ignored.Add((collider2, collider1));
    }

    public static bool GetIgnoreCollision(Collider2D collider1, Collider2D collider2) => ignored.Contains((collider1, collider2));
}
