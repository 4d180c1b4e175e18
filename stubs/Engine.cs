// Plain stand-in for the Unity engine's player loop (namespace UnityEngine), so the game's scripts
// run here: messages by name, coroutines, input, destroys, instantiation and scenes, plus the
// host's part (register scenes, build objects, set serialized fields, run frames, click).
// What a person would see and hear is printed to Output, one line each.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static string pendingScene;
        static int frame;
        internal static double time, realTime;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), previous = new HashSet<KeyCode>();
        internal static bool mouseDown, building;

        /// <summary>Where each line of what a person sees and hears goes.</summary>
        public static TextWriter Output { get; set; } = Console.Out;
        /// <summary>Set by Application.Quit: the run is over.</summary>
        public static bool Quit { get; internal set; }
        public static string ActiveScene { get; private set; }

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>Replaces every object with what the named scene's builder makes, now; a run that had quit goes on.</summary>
        public static void Load(string name)
        {
            Quit = false;
            foreach (var g in objects) Kill(g);
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            Physics2D.Reset();
            ActiveScene = name;
            Log("scene " + name);
            building = true;
            scenes[name]();
            building = false;
        }

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name)) pendingScene = name;
            else Log("scene " + name + " not found");
        }

        /// <summary>An object outside the scene, for Instantiate: it does not run.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>Sets a field by name, private ones too, as the engine's loader does.</summary>
        public static T Set<T>(this T target, string field, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Members | BindingFlags.DeclaredOnly);
                if (f != null)
                {
                    f.SetValue(target, value);
                    return target;
                }
            }
            throw new MissingFieldException(target.GetType().Name, field);
        }

        public static void Frames(int count, params KeyCode[] keys)
        {
            for (int i = 0; i < count && !Quit; i++) Frame(keys, null);
        }

        /// <summary>Points the mouse at the object for one frame and clicks it.</summary>
        public static void Click(GameObject target)
        {
            if (!Quit) Frame(held.ToArray(), target);
        }

        /// <summary>
        /// FixedUpdate and one physics step run exactly once per frame here, whenever timeScale is
        /// above zero. Unity instead runs them on a fixed timestep, zero or more times per frame.
        /// </summary>
        static void Frame(KeyCode[] keys, GameObject pointed)
        {
            frame++;
            previous = held;
            held = new HashSet<KeyCode>(keys);
            time += Time.deltaTime;
            realTime += 0.02;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                Physics2D.Step(Time.deltaTime);
            }
            if (pointed)
            {
                var data = new PointerEventData();
                foreach (var h in pointed.components.OfType<IPointerEnterHandler>().ToList()) h.OnPointerEnter(data);
                mouseDown = true;
                // A click sends only OnMouseOver and the pointer handlers, straight to the object
                // with no raycast. Unity also sends OnMouseDown and OnMouseUpAsButton for a click
                // on a collider.
                Send(pointed, "OnMouseOver", null);
                foreach (var h in pointed.components.OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(data);
            }
            Each("Update");
            foreach (var c in coroutines.ToList())
            {
                if (c.done) continue;
                if (!c.owner || !c.owner.gameObject.activeInHierarchy) c.done = true;
                else if (c.waitFor != null ? c.waitFor.done : c.frame < frame && time >= c.until - 1e-6) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
            Each("LateUpdate");
            mouseDown = false;
            if (pointed && !pointed.destroyed)
                foreach (var h in pointed.components.OfType<IPointerExitHandler>().ToList()) h.OnPointerExit(new PointerEventData());
            foreach (var g in doomed.ToList()) Kill(g);
            doomed.Clear();
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                Load(name);
            }
        }

        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed && g.activeInHierarchy).ToList();

        static IEnumerable<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();

        static void Each(string message)
        {
            foreach (var b in Behaviours())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy) Call(b, message);
        }

        internal static void Send(GameObject g, string message, object argument)
        {
            if (g.destroyed || !g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string message, object argument = null)
        {
            var key = (b.GetType(), message);
            if (!methods.TryGetValue(key, out var m)) methods[key] = m = b.GetType().GetMethod(message, Members);
            if (m == null) return;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Log("exception in " + b.GetType().Name + "." + message + ": " + e.InnerException.Message);
            }
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awoken) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        internal static void AwakeTree(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Awake(b);
            foreach (var child in g.transform.children.ToList()) AwakeTree(child.gameObject);
        }

        internal static void Register(GameObject g) => objects.Add(g);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (var c in coroutines) if (c.owner == owner) c.done = true;
        }

        static void Advance(Coroutine c)
        {
            try
            {
                c.done = !c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Log("exception in coroutine of " + c.owner.GetType().Name + ": " + e.Message);
                c.done = true;
            }
            if (c.done) return;
            c.frame = frame;
            c.waitFor = c.routine.Current as Coroutine;
            c.until = c.routine.Current is WaitForSeconds w ? time + w.seconds : -1;
        }

        internal static void Destroy(Object obj)
        {
            // Only a GameObject is queued here; destroying a component does nothing in this stub.
            // Unity removes a destroyed component at the end of the frame.
            if (obj is GameObject g && !doomed.Contains(g)) doomed.Add(g);
        }

        /// <summary>
        /// This stub only sets flags and sends no OnDestroy. Unity calls OnDestroy on each script
        /// of a destroyed object.
        /// </summary>
        static void Kill(GameObject g)
        {
            g.destroyed = true;
            foreach (var c in g.components) c.destroyed = true;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
        }

        /// <summary>Copies the object, its children and components; references inside the copy point at the copy.</summary>
        internal static GameObject Instantiate(GameObject original, Vector3 position)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Clone(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
            AwakeTree(copy);
            return copy;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var g = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
            map[original] = g;
            map[original.transform] = g.transform;
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localScale = original.transform.localScale;
            g.transform.eulerAngles = original.transform.eulerAngles;
            foreach (var c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.gameObject = g;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                g.components.Add(copy);
                map[c] = copy;
            }
            foreach (var child in original.transform.children) Clone(child.gameObject, g.transform, map);
            return g;
        }

        internal static void Log(string line) => Output.WriteLine(line);
    }
}
