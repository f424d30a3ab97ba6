// Stand-in for the Unity engine: not Unity, only the members the game's scripts call,
// and a clock of its own that runs Start and coroutines frame by frame. No rendering, animation or sound.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
}

public class Mesh : Object { }
public class Material : Object { }
public class Sprite : Object { }
public class AudioClip : Object { }

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
}

public record struct Vector3(float x, float y, float z);

public class GameObject : Object
{
    private readonly List<Component> Components = new List<Component>();

    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public GameObject(string name)
    {
        this.name = name;
        AddComponent<Transform>();
    }

    public void SetActive(bool value) => activeSelf = value;

    public T GetComponent<T>() => Components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this, name = name };
        Components.Add(component);
        // Unlike Unity, no Awake runs on adding.
        if (component is MonoBehaviour behaviour)
        {
            MonoBehaviour.Running.Add(behaviour); // Starts on the next frame that its object is active.
        }
        return component;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
}

public class Transform : Component
{
    public Vector3 localScale = new Vector3(1, 1, 1);
}

public class MeshFilter : Component
{
    public Mesh mesh;
}

public class MeshRenderer : Component
{
    public Material material;
}

public class Animator : Component
{
    public readonly List<string> Triggers = new List<string>(); // Every trigger set, in order.

    public void SetTrigger(string name) => Triggers.Add(name);
}

public class AudioSource : Component
{
    public AudioClip clip;
    public readonly List<AudioClip> Played = new List<AudioClip>(); // Every clip played, in order.

    public void PlayOneShot(AudioClip clip) => Played.Add(clip);
    /// <summary>
    /// The delay is ignored; Unity waits that many samples.
    /// </summary>
    public void Play(ulong delay) => Played.Add(clip);
}

public class WaitForSeconds
{
    internal readonly float Seconds;

    public WaitForSeconds(float seconds) => Seconds = seconds;
}

public class MonoBehaviour : Component
{
    internal static readonly List<MonoBehaviour> Running = new List<MonoBehaviour>();
    private readonly List<(IEnumerator Routine, double Until)> Routines = new List<(IEnumerator, double)>();
    private bool Started;

    public void StartCoroutine(IEnumerator routine) => Step(routine); // Runs at once up to its first yield.

    public void StopAllCoroutines() => Routines.Clear();

    private void Step(IEnumerator routine)
    {
        if (routine.MoveNext()) // Waits for seconds, or a frame on null.
        {
            Routines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.Seconds ?? 0) - 1e-6));
        }
    }

    internal static void Frame()
    {
        foreach (MonoBehaviour behaviour in Running.ToArray())
        {
            if (!behaviour.Started && behaviour.gameObject.activeSelf)
            {
                behaviour.Started = true;
                // Only a non-public Start is found; Unity calls a public one too.
                behaviour.GetType().GetMethod("Start", BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(behaviour, null);
            }
        }
        foreach (MonoBehaviour behaviour in Running.ToArray())
        {
            foreach (var waiting in behaviour.Routines.ToArray())
            {
                if (Time.time >= waiting.Until && behaviour.Routines.Remove(waiting)) // Not stopped meanwhile.
                {
                    behaviour.Step(waiting.Routine);
                }
            }
        }
    }
}

public static class Time // The stand-in's clock, in frames of a hundredth of a second.
{
    public static double time { get; private set; }

    public static void Advance(double seconds)
    {
        for (long frame = (long)System.Math.Round(seconds * 100); frame > 0; frame--)
        {
            time += 0.01;
            MonoBehaviour.Frame();
        }
    }
}

public static class Input
{
    public static bool MouseHeld; // Set by the host.

    /// <summary>
    /// Ignores which button; Unity reports each separately.
    /// </summary>
    public static bool GetMouseButton(int button) => MouseHeld;
}

public class SerializeField : System.Attribute { }

public class RangeAttribute : System.Attribute
{
    public RangeAttribute(float min, float max) { }
}

public class TextAreaAttribute : System.Attribute
{
    public TextAreaAttribute(int minLines, int maxLines) { }
}
