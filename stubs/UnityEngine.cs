// Stand-in for the Unity engine, with no renderer or sound device.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using StbImageWriteSharp;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public class Object
{
    public string name;

    // Fields into the copied tree point at the copy.
    public static T Instantiate<T> (T original, Transform parent) where T : Object
    {
        var map = new Dictionary<object, object>();
        Copy(original as GameObject ?? ((Component)(Object)original).gameObject, parent, map);
        foreach (Component c in map.Values.OfType<Component>())
            foreach (FieldInfo f in c.GetType().GetFields())
                f.SetValue(c, f.GetValue(c) switch { Events.UnityEvent e => e.Copy(map), object v when map.TryGetValue(v, out object copy) => copy, var v => v });
        return (T)map[original];
    }

    /// <summary>
    /// The rotation argument is ignored here; Unity applies it.
    /// </summary>
    public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        var copy = Instantiate(original, parent);
        copy.transform.position = position;
        return copy;
    }

    static void Copy (GameObject source, Transform parent, Dictionary<object, object> map)
    {
        var copy = new GameObject(source.name) { activeSelf = source.activeSelf };
        copy.transform.SetParent(parent);
        map[source] = copy;
        map[source.transform] = copy.transform;
        foreach (Component c in source.components.Skip(1))
        {
            var k = (Component)c.MemberwiseClone();
            k.gameObject = copy;
            copy.components.Add(k);
            map[c] = k;
        }
        foreach (Transform child in source.transform) Copy(child.gameObject, copy.transform, map);
    }

    /// <summary>
    /// Only GameObjects are queued here, so a Component passed in is left in place, unlike Unity,
    /// which removes it.
    /// </summary>
    public static void Destroy (Object obj) { if (obj is GameObject go) Engine.destroying.Add(go); }
    /// <summary>
    /// A Component target throws on this cast, whereas Unity keeps the component's GameObject.
    /// </summary>
    public static void DontDestroyOnLoad (Object target) => ((GameObject)target).kept = true;
}

public class GameObject : Object
{
    internal List<Component> components = new();
    internal bool kept, destroyed;
    public bool activeSelf { get; internal set; } = true;
    public Transform transform => (Transform)components[0];
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject (string name)
    {
        this.name = name;
        AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>
    /// This only sets the flag; Unity also calls OnEnable or OnDisable.
    /// </summary>
    public void SetActive (bool value) => activeSelf = value;
    public T GetComponent<T> () => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T> () => components.OfType<T>().ToArray();
    public T AddComponent<T> () where T : Component, new()
    {
        var c = new T { gameObject = this };
        components.Add(c);
        return c;
    }

    public T[] GetComponentsInChildren<T> () => activeSelf
        ? components.OfType<T>().Concat(transform.Cast<Transform>().SelectMany(t => t.gameObject.GetComponentsInChildren<T>())).ToArray() : new T[0];
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T> () => gameObject.GetComponent<T>();
    public T[] GetComponentsInChildren<T> () => gameObject.GetComponentsInChildren<T>();
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;
    public static void print (object message) => Debug.Log(message);

    public void StartCoroutine (IEnumerator routine)
    {
        var r = new Engine.Routine(this, routine);
        if (Engine.Resume(r)) Engine.routines.Add(r);
    }
}

public enum Space { World }

public class Transform : Component, IEnumerable
{
    /// <summary>
    /// Position is a plain field that does not follow the parent, unlike Unity's world position.
    /// </summary>
    public Vector3 position;
    public Transform parent { get; private set; }
    List<Transform> children = new();

    public int childCount => children.Count;
    public Transform GetChild (int index) => children[index];
    public Transform Find (string n) => children.Find(c => c.gameObject.name == n);
    public void Translate (Vector3 translation, Space relativeTo) => position += translation;
    public IEnumerator GetEnumerator () => children.ToList().GetEnumerator();

    public void SetParent (Transform p)
    {
        parent?.children.Remove(this);
        (parent = p)?.children.Add(this);
    }
}

public class RectTransform : Component { public Vector2 anchoredPosition; }

public class CanvasRenderer : Component
{
    float alpha = 1;
    public void SetAlpha (float alpha) => this.alpha = alpha;
    public float GetAlpha () => alpha;
}

public class SpriteRenderer : Behaviour { public Bounds bounds; }

public class WaitForSeconds (float seconds) { internal float seconds = seconds; }

public class WaitForEndOfFrame { }

public static class Engine
{
    internal record Routine (MonoBehaviour owner, IEnumerator steps) { public float wait; }

    public static List<GameObject> objects = new();
    internal static List<Routine> routines = new();
    internal static List<GameObject> destroying = new();

    public static void Run (Action action)
    {
        try { action(); }
        catch (Exception e)
        {
            e = e.InnerException ?? e;
            Debug.Log(e.GetType().Name + ": " + e.Message);
        }
    }

    internal static bool Resume (Routine r)
    {
        bool more = false;
        Run(() => more = r.steps.MoveNext());
        r.wait = more && r.steps.Current is WaitForSeconds w ? w.seconds : 0;
        return more;
    }

    static void Call (MonoBehaviour b, string method)
    {
        // Only non-public methods are found, so a public Update is never called, and enabled is
        // not checked. Unity calls public methods and skips disabled behaviours.
        if (b.gameObject.activeInHierarchy) Run(() => b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(b, null));
    }

    public static void Step (float frameTime)
    {
        Time.frameTime = frameTime;
        var scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        foreach (var b in scripts.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
        foreach (var b in scripts.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        scripts.ForEach(b => Call(b, "Update"));
        // Coroutines end here only when their object is destroyed; Unity also stops them when the
        // object is deactivated.
        foreach (Routine r in routines.ToList())
            if (r.owner.gameObject.destroyed || (r.wait -= Time.deltaTime) <= 0 && !Resume(r)) routines.Remove(r);
        destroying.ForEach(Remove);
        destroying.Clear();
        Input.down = null;
        if (SceneManager.loading is string scene)
        {
            objects.Where(o => o.transform.parent == null && !o.kept).ToList().ForEach(Remove);
            SceneManager.loading = null;
            SceneManager.scenes[scene]();
        }
    }

    static void Remove (GameObject go)
    {
        foreach (Transform child in go.transform) Remove(child.gameObject);
        foreach (var b in go.GetComponents<MonoBehaviour>()) Call(b, "OnDestroy");
        go.transform.SetParent(null);
        go.destroyed = true;
        objects.Remove(go);
    }
}

public static class Time
{
    public static float timeScale = 1;
    internal static float frameTime;
    public static float deltaTime => frameTime * timeScale;
}

public enum KeyCode { Escape }

public static class Input
{
    public static KeyCode? down;
    public static bool GetKeyDown (KeyCode key) => down == key;
}

public static class Application
{
    public static string persistentDataPath, temporaryCachePath, streamingAssetsPath;
    public static int targetFrameRate;
    public static bool quit;
    public static void OpenURL (string url) => Debug.Log("OpenURL: " + url);
    public static void Quit () => quit = true;
}

public static class QualitySettings { public static int vSyncCount; }

public static class Screen { public static int width = 720, height = 1280; }

public static class Debug { public static void Log (object message) => Console.WriteLine(message); }

public static class Random { public static int Range (int min, int max) => System.Random.Shared.Next(min, max); }

public class AudioClip : Object { }

public enum AudioType { OGGVORBIS }

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public void Play () => PlayOneShot(clip);
    public void PlayOneShot (AudioClip clip) => Debug.Log("play " + clip.name);
}

public class Animator : Behaviour
{
    public string state;
    public void Play (string stateName) => state = stateName;
    public AnimatorStateInfo GetCurrentAnimatorStateInfo (int layer) => new(state);
    public AnimatorStateInfo GetNextAnimatorStateInfo (int layer) => new(null);
}

public record struct AnimatorStateInfo (string state)
{
    public bool IsName (string name) => state == name;
}

public enum TextureFormat { RGB24 }

public class Texture2D (int width, int height, TextureFormat textureFormat, bool mipChain) : Object
{
    public void ReadPixels (Rect source, int destX, int destY) { }
    public void Apply () { }

    public byte[] EncodeToPNG ()
    {
        var png = new System.IO.MemoryStream();
        // This encodes zeroed pixels of the given size, and ReadPixels stores nothing, whereas
        // Unity encodes the texture's actual pixels.
        new ImageWriter().WritePng(new byte[width * height * 3], width, height, ColorComponents.RedGreenBlue, png);
        return png.ToArray();
    }
}

public record struct Vector2 (float x, float y)
{
    public static implicit operator Vector3 (Vector2 v) => new(v.x, v.y);
}

/// <summary>
/// There is no z component, unlike Unity's Vector3.
/// </summary>
public record struct Vector3 (float x, float y)
{
    public static Vector3 zero;
    public static Vector3 operator + (Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y);
}

public struct Quaternion { public static Quaternion identity; }

public record struct Color (float r, float g, float b, float a);

public record struct Rect (float x, float y, float width, float height);

public record struct Bounds (Vector3 size);

public static class Mathf
{
    public static float Ceil (float f) => MathF.Ceiling(f);
    public static int Clamp (int value, int min, int max) => Math.Clamp(value, min, max);
    public static int Min (int a, int b) => Math.Min(a, b);
}

public class HeaderAttribute (string header) : Attribute;

public class ContextMenuAttribute (string itemName) : Attribute;
