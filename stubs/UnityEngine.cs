// Stand-in for the Unity engine (UnityEngine): a plain replacement that runs the game's scripts
// without the engine. Objects, components and their life cycle are real; nothing is drawn and no
// physics is simulated (the host names the contacts, see Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed or missing object tests false, as in Unity.
        public static implicit operator bool(Object o) => o is not null && !o.destroyed && !(o is Component c && c.gameObject.destroyed);

        public static GameObject Instantiate(GameObject original, Transform parent) => Engine.Clone(original, parent, null, null);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) =>
            Engine.Clone(original, parent, position, rotation);

        public static void Destroy(Object obj, float t = 0f) => Engine.doomed.Add((obj, Engine.clock + t));

        public static void DontDestroyOnLoad(Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    public sealed class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        internal bool active = true, kept;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            AddComponent(typeof(Transform));
            foreach (var type in components) AddComponent(type);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            // Adding a RectTransform replaces the Transform, as in Unity.
            if (component is Transform && components.Count > 0) components[0] = component;
            else components.Add(component);
            Engine.Refresh(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Engine.Refresh(this);
        }

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>
        /// Unity reports a missing receiver as an error by default; here it is only an ordinary
        /// console line.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            var receivers = components.OfType<MonoBehaviour>().Where(b => Engine.Method(b.GetType(), methodName) != null).ToList();
            if (receivers.Count == 0) Debug.Log("SendMessage " + methodName + " has no receiver!");
            foreach (var b in receivers) Engine.Call(b, methodName, value);
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, unlike Unity, which throws for a
        /// tag missing from the project's tag list.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) =>
            Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, live;
        internal readonly List<(string method, double at)> invokes = new List<(string, double)>();
        internal readonly List<(IEnumerator routine, double at, int frame)> routines = new List<(IEnumerator, double, int)>();

        public void Invoke(string methodName, float time) => invokes.Add((methodName, Engine.clock + time));

        public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

        public void StartCoroutine(string methodName) => Engine.Step(this, (IEnumerator)Engine.Call(this, methodName));

        public static void print(object message) => Debug.Log(message);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        // World position is the parent's position plus the local one; parents' rotation and scale are
        // left out.
        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        // Setting the parent keeps the world position.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Engine.Refresh(gameObject);
            }
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        /// <summary>
        /// Adds to each stored Euler angle instead of composing rotations as Unity does, so results
        /// can differ from Unity once more than one axis turns.
        /// </summary>
        public void Rotate(Vector3 eulers) => rotation = Quaternion.Euler(rotation.eulerAngles.x + eulers.x, rotation.eulerAngles.y + eulers.y, rotation.eulerAngles.z + eulers.z);
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public override string ToString() => $"({x:0.##}, {y:0.##})";
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;
        public static Quaternion identity => default;
        /// <summary>
        /// The % operator keeps the sign, so an angle of -90 reads back as -90, whereas Unity's
        /// eulerAngles reads back between 0 and 360.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x % 360, y % 360, z % 360) };
        public override string ToString() => eulerAngles.ToString();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1, 1);
        public static Color red => new Color(1, 0, 0, 1);
        public static Color green => new Color(0, 1, 0, 1);
        public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindGameObjectsWithTag("MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class AudioClip : Object
    {
        public string name;
        public float length;

        // A silent clip of lengthSamples / frequency seconds (placeholder sound).
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };

        public override string ToString() => name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double startedAt = -1;

        // Plays in real time until the clip's length passes, unless looping, or until stopped.
        public bool isPlaying => startedAt >= 0 && clip && (loop || Engine.realClock - startedAt < clip.length);
        public void Play() => startedAt = Engine.realClock;
        public void Stop() => startedAt = -1;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// lastTrigger and trueBools are not members of Unity's Animator; they let the host see
        /// what was set, since no state machine runs here.
        /// </summary>
        public string lastTrigger;
        public string trueBools => string.Join(" ", bools.Where(p => p.Value).Select(p => p.Key));
        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => lastTrigger = name;
        /// <summary>
        /// Empty here; in Unity it ends the Animator's playback mode.
        /// </summary>
        public void StopPlayback() { }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public bool flipX;
        public Vector2 size = new Vector2(1, 1);
    }

    public enum RigidbodyConstraints2D { None = 0, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public RigidbodyConstraints2D constraints;
        public float angularVelocity;
        public Vector2 addedForce;
        /// <summary>
        /// Only sums forces into addedForce, a field Unity's Rigidbody2D lacks; velocity stays as
        /// it was, where Unity's physics would move the body.
        /// </summary>
        public void AddForce(Vector2 force) => addedForce += force;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
        public Collider2D collider;
    }

    public static class Physics2D
    {
        internal static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreCollision(Collider2D collider1, Collider2D collider2)
        {
            ignored.Add((collider1, collider2));
            ignored.Add((collider2, collider1));
        }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class TextAsset : Object
    {
        public readonly string text;
        public TextAsset(string text) => this.text = text;
    }

    public class Texture2D : Object { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool interactable = true, blocksRaycasts = true;
    }

    public static class Time
    {
        public static float deltaTime, unscaledDeltaTime, timeScale = 1;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        // True in the frame in which the host released the key.
        public static bool GetKeyUp(KeyCode key) => Engine.keysUp.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string persistentDataPath;
        public static int targetFrameRate;
        /// <summary>
        /// Only records the request for the host; Unity's Quit closes the player application.
        /// </summary>
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class SystemInfo
    {
        public static string operatingSystem => RuntimeInformation.OSDescription;
    }

    public static class Handheld
    {
        public static void Vibrate() => Debug.Log("(the device vibrates)");
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// Values live only in memory for this process, while Unity's PlayerPrefs keep them on the
        /// device between runs; only ints are offered.
        /// </summary>
        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class JsonUtility
    {
        // Public fields only, as Unity's serializer writes them.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, IgnoreReadOnlyProperties = true };
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Random
    {
        internal static System.Random source = new System.Random();
        /// <summary>
        /// NextDouble never returns 1, so maxInclusive itself cannot come out, though Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)source.NextDouble() * (maxInclusive - minInclusive);
        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }
}
