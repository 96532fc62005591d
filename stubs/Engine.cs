// Stand-in for the Unity engine's player loop: what the host (the example, or a test) uses to drive
// the game: scenes registered by build index, frames of 1/50 s, contacts between two colliders,
// key releases, focus changes and a fresh start. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float frameTime = 0.02f;
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static bool quitRequested;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        internal static double clock, realClock;
        static int frame, asleep;
        static int? sceneToLoad;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear();
            doomed.Clear();
            keysUp.Clear();
            scenes.Clear();
            PlayerPrefs.ints.Clear();
            Physics2D.ignored.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.instance = null;
            clock = realClock = 0;
            frame = asleep = 0;
            sceneToLoad = null;
            quitRequested = false;
            Time.timeScale = 1;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / frameTime); i > 0 && !quitRequested; i--) Frame();
        }

        public static void KeyUp(KeyCode key)
        {
            keysUp.Add(key);
            Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.unscaledDeltaTime = frameTime;
            Time.deltaTime = frameTime * Time.timeScale;
            clock += Time.deltaTime;
            realClock += frameTime;
            foreach (var b in Live().Where(b => !b.started).ToList())
            {
                b.started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs exactly once per frame whenever timeScale is above zero, whatever
            // its value. Unity runs it on a fixed step of scaled time, so at timeScale 0.5 it
            // would come about every other frame.
            if (Time.timeScale > 0) foreach (var b in Live().ToList()) if (b.live && b.started) Call(b, "FixedUpdate");
            foreach (var b in Live().ToList()) if (b.live && b.started) Call(b, "Update");
            foreach (var b in Behaviours().ToList())
            {
                foreach (var due in b.invokes.Where(i => Due(i.at)).ToList())
                {
                    b.invokes.Remove(due);
                    Call(b, due.method);
                }
                foreach (var r in b.routines.Where(r => r.frame < frame && Due(r.at)).ToList())
                {
                    b.routines.Remove(r);
                    Step(b, r.routine);
                }
            }
            foreach (var d in doomed.Where(d => Due(d.at)).ToList())
            {
                doomed.Remove(d);
                if (d.target is GameObject g) DestroyNow(g);
                else if (d.target is Component c) DestroyNow(c);
            }
            keysUp.Clear();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                Load(index);
            }
        }

        // Whether a time set for now or earlier has come, within the clock's rounding.
        static bool Due(double at) => at <= clock + 1e-6;

        // The host says which two objects' colliders meet (enter) or part; false when no message goes.
        public static bool Contact(GameObject a, GameObject b, bool enter)
        {
            var ca = a.GetComponent<Collider2D>();
            var cb = b.GetComponent<Collider2D>();
            if (ca == null || cb == null || !ca.enabled || !cb.enabled || !a.activeInHierarchy || !b.activeInHierarchy || Physics2D.ignored.Contains((ca, cb))) return false;
            bool trigger = ca.isTrigger || cb.isTrigger;
            string message = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter2D" : "Exit2D");
            Send(a, message, trigger ? cb : new Collision2D { gameObject = b, collider = cb });
            Send(b, message, trigger ? ca : new Collision2D { gameObject = a, collider = ca });
            return true;
        }

        public static void Broadcast(string message, object value)
        {
            foreach (var b in Live().ToList()) Call(b, message, value);
        }

        internal static void RequestLoad(int index) => sceneToLoad = index;

        static void Load(int index)
        {
            if (!scenes.TryGetValue(index, out var build))
            {
                Debug.Log("Scene with build index " + index + " couldn't be loaded: no scene is registered for it");
                return;
            }
            foreach (var g in objects.Where(g => !Root(g).kept).ToList()) DestroyNow(g);
            // Objects built for a scene wake only once the whole scene stands, as inspector fields
            // are set before Awake in Unity.
            asleep++;
            try { build(); }
            finally { asleep--; }
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Refresh(g);
        }

        static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);

        static void DestroyNow(GameObject g)
        {
            foreach (Transform child in g.transform) DestroyNow(child.gameObject);
            // Destroyed behaviours are only marked not live, and neither OnDisable nor OnDestroy
            // is called; Unity calls both.
            foreach (var b in g.components.OfType<MonoBehaviour>()) b.live = false;
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            objects.Remove(g);
        }

        internal static void DestroyNow(Component c)
        {
            c.gameObject.components.Remove(c);
            c.destroyed = true;
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(g => g.components.OfType<MonoBehaviour>());

        static IEnumerable<MonoBehaviour> Live() => Behaviours().Where(b => b.live);

        // Awake when an object first becomes active in the hierarchy, then OnEnable or OnDisable on
        // each change, for the object and everything under it.
        internal static void Refresh(GameObject g)
        {
            if (asleep > 0 || g.destroyed) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
            {
                bool active = g.activeInHierarchy;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
                bool live = g.activeInHierarchy && b.enabled;
                if (live == b.live) continue;
                b.live = live;
                // Routines are dropped whenever a behaviour stops being live, also when only its
                // enabled flag turned false. Unity keeps coroutines running on a disabled
                // behaviour and stops them when the object is deactivated or destroyed.
                if (!live) b.routines.Clear();
                Call(b, live ? "OnEnable" : "OnDisable");
            }
            foreach (Transform child in g.transform) Refresh(child.gameObject);
        }

        static void Send(GameObject g, string message, object value)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, message, value);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && found == null; t = t.BaseType) found = t.GetMethods(flags).FirstOrDefault(m => m.Name == name);
            return methods[(type, name)] = found;
        }

        // Calls a message by name, as Unity does; an exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string name, object value = null)
        {
            var method = Method(b.GetType(), name);
            if (method == null) return null;
            var parameters = method.GetParameters();
            try
            {
                var type = parameters.FirstOrDefault()?.ParameterType;
                return method.Invoke(b, type == null ? null : new[] { value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type) });
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + " in " + b.GetType().Name + "." + name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static void Step(MonoBehaviour b, IEnumerator routine)
        {
            if (routine == null || !routine.MoveNext()) return;
            // Any yield other than WaitForSeconds, including a nested IEnumerator or coroutine,
            // just resumes the next frame; Unity would wait for a nested coroutine to finish.
            float wait = (routine.Current as WaitForSeconds)?.seconds ?? 0;
            b.routines.Add((routine, clock + wait, frame));
        }

        // Instantiate: a copy of the object and everything under it, with the public fields of each
        // component copied and references inside the copy pointed at the copy.
        internal static GameObject Clone(GameObject original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            var map = new Dictionary<Object, Object>();
            asleep++;
            var copy = Copy(original, parent, map);
            foreach (var c in map.Keys.OfType<Component>())
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                    f.SetValue(map[c], Remap(f.GetValue(c), map));
            asleep--;
            if (position is Vector3 p) copy.transform.position = p;
            if (rotation is Quaternion r) copy.transform.rotation = r;
            copy.name = original.name + "(Clone)";
            Refresh(copy);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            map[original] = copy;
            foreach (var c in original.components) map[c] = c is Transform && !(c is RectTransform) ? copy.transform : copy.AddComponent(c.GetType());
            copy.transform.parent = parent;
            foreach (Transform child in original.transform) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out var mapped)) return mapped;
            // Arrays come back unchanged, so references inside an array field still point at the
            // original; Unity's Instantiate remaps those too.
            if (!(value is IList list) || value is Array) return value;
            var copy = (IList)Activator.CreateInstance(value.GetType());
            foreach (var item in list) copy.Add(Remap(item, map));
            return copy;
        }
    }
}
