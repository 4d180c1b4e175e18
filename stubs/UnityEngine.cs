// Plain stand-in for the Unity engine (namespace UnityEngine), so the game's scripts in src/ run
// here. Only the members the scripts call, written from their calls; the player loop, coroutines,
// scenes and the host's part are in Engine.cs, the 2D physics in Physics2D.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        static int count;
        internal readonly int id = ++count;
        internal bool destroyed;
        public string name { get; set; }

        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;
        public static void Destroy(Object obj) => Engine.Destroy(obj);
        /// <summary>
        /// Instantiate ignores the rotation argument in this stub, unlike Unity, which gives the
        /// copy that rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) =>
            Engine.Instantiate(original, position);
        internal Object Copy() => (Object)MemberwiseClone();
        public override string ToString() => name;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            this.inScene = inScene;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (inScene) Engine.Register(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (inScene && activeInHierarchy && c is MonoBehaviour m) Engine.Awake(m);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public bool CompareTag(string tag) => this.tag == tag;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (!inScene || Engine.building) return;
            // SetActive writes a "shown" or "hidden" line to the log in this stub, which Unity
            // does not do; the tests read these lines.
            Engine.Log(name + (value ? " shown" : " hidden"));
            if (value) Engine.AwakeTree(this);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled only changes the field here, unlike Unity, where enabling or disabling a
        /// MonoBehaviour calls its OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
        public void StopAllCoroutines() => Engine.StopAllCoroutines(this);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal Coroutine waitFor;
        internal double until = -1;
        internal int frame;
        internal bool done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position is kept relative to the parent, so children follow it; z rotation only.</summary>
    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        float angle;
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // The world position is the parent's position plus localPosition, with the parent's
            // rotation and scale ignored, unlike Unity, which applies both.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var p = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
            }
        }

        public Vector3 eulerAngles
        {
            get => new Vector3(0, 0, angle);
            set => angle = ((value.z % 360) + 360) % 360;
        }

        /// <summary>
        /// Rotate ignores xAngle and yAngle here, unlike Unity, which turns about all three axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => eulerAngles = new Vector3(0, 0, angle + zAngle);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public static Vector2 one => new Vector2(1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public override string ToString() => ((Vector3)this).ToString();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }

        public override string ToString() =>
            string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
        public static Color gray => new Color(0.5f, 0.5f, 0.5f);
        public static Color green => new Color(0, 1, 0);
        public static Color red => new Color(1, 0, 0);
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
        public static int Max(int a, int b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Clamp01(float value) => Math.Clamp(value, 0f, 1f);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);

        public static float PingPong(float t, float length)
        {
            float r = t - (float)Math.Floor(t / (2 * length)) * 2 * length;
            return length - Math.Abs(r - length);
        }
    }

    public static class Time
    {
        /// <summary>One frame is 1/50 s with one fixed step, scaled by timeScale.</summary>
        public static float deltaTime => 0.02f * timeScale;
        public static float time => (float)Engine.time;
        public static float timeScale { get; set; } = 1;
    }

    public enum KeyCode
    {
        None, A, D, E, F, S, W, Space, Return, Escape, RightShift, LeftArrow, RightArrow, UpArrow, DownArrow
    }

    public static class Input
    {
        /// <summary>
        /// anyKey looks only at held keys here, unlike Unity, where a held mouse button also
        /// counts.
        /// </summary>
        public static bool anyKey => Engine.held.Count > 0;
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.held.Contains(key) && !Engine.previous.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.held.Contains(key) && Engine.previous.Contains(key);
        /// <summary>
        /// Buttons other than 0 always give false in this stub, unlike Unity, which also reports
        /// the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.mouseDown;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Log(message?.ToString());
        public static void LogWarning(object message) => Engine.Log("warning: " + message);
        public static void LogError(object message) => Engine.Log("error: " + message);
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Application
    {
        public static void Quit()
        {
            Engine.Log("quit");
            Engine.Quit = true;
        }
    }

    /// <summary>Editor drawing: does nothing here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class Header : Attribute
    {
        public Header(string header) { }
    }

    /// <summary>Stores its parameters and the last state played.</summary>
    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public string state { get; private set; }
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.TryGetValue(name, out var v) && (bool)v;
        public float GetFloat(string name) => parameters.TryGetValue(name, out var v) ? (float)v : 0;
        /// <summary>
        /// Play only records the state name here, unlike Unity, which switches the animation to
        /// that state.
        /// </summary>
        public void Play(string stateName) => state = stateName;
    }

    public sealed class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    /// <summary>Plays in real time (timeScale does not touch it): isPlaying until the clip's length has passed or Stop.</summary>
    public sealed class AudioSource : Behaviour
    {
        double until;
        public AudioClip clip;
        public bool isPlaying => Engine.realTime < until;
        public void Play() => Begin(clip);
        /// <summary>
        /// PlayOneShot ignores volumeScale in this stub, unlike Unity, which scales the clip's
        /// volume by it.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) => Begin(clip);
        public void Stop() => until = 0;

        void Begin(AudioClip c)
        {
            if (c == null) return;
            until = Math.Max(until, Engine.realTime + c.length);
            Engine.Log("sound " + c.name);
        }
    }

    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    /// <summary>Orthographic: orthographicSize is half the view's height, aspect its width over height.</summary>
    public sealed class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9f;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            var c = transform.position;
            return new Vector3(c.x + (v.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (v.y - 0.5f) * 2 * orthographicSize, c.z + v.z);
        }
    }
}
