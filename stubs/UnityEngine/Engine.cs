// Stand-in for the Unity engine: the player loop. Keeps the scene's objects, wakes them as Unity
// does, runs frames (physics, FixedUpdate, Start, Update, coroutines, delayed calls, tweens),
// clones prefabs, destroys objects at the end of a frame and loads scenes through the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class YieldInstruction { }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal string method;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waiting;
        internal float until;
        internal int frame;
        internal bool done;

        internal void Stop() { done = true; owner.coroutines.Remove(this); }

        internal void Resume()
        {
            frame = Engine.frame;
            while (!done)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Engine.Report(e); Stop(); return; }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = current;
                if (current is WaitForSeconds w) until = Time.time + w.seconds;
                return;
            }
        }

        internal bool Ready() =>
            waiting is WaitForSeconds ? Time.time >= until - 1e-5f : waiting is Coroutine c ? c.done : true;
    }

    public static class Engine
    {
        static readonly List<GameObject> all = new List<GameObject>();
        static readonly List<Component> pending = new List<Component>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<(float time, Action call)> delayed = new List<(float, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static int building, templates;
        static string nextScene;

        internal static int frame;
        /// <summary>Builds the named scene's objects; set by the host.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Prefab templates by resource path, for Resources.Load.</summary>
        public static readonly Dictionary<string, GameObject> Prefabs = new Dictionary<string, GameObject>();
        /// <summary>Exceptions thrown by the game's scripts, logged as Unity does and kept here.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string activeScene = "";
        public static event Action<float> OnFrame;
        public static event Action OnReset;
        public static event Action<string> OnSceneLoaded;

        /// <summary>Clears every object, timer and saved setting, as a fresh start of the game.</summary>
        public static void Reset()
        {
            foreach (GameObject g in all)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            all.Clear(); pending.Clear(); doomed.Clear(); delayed.Clear(); Prefabs.Clear(); Errors.Clear();
            building = templates = 0; nextScene = null; activeScene = ""; frame = 0;
            Time.Reset(); Input.Clear(); PlayerPrefs.Reload(); Application.isQuitRequested = false;
            Physics2D.Reset();
            OnReset?.Invoke();
        }

        internal static IEnumerable<GameObject> Live() => all.Where(g => !g.destroyed && !g.template).ToList();

        internal static void Register(GameObject g)
        {
            g.template = templates > 0;
            all.Add(g);
        }

        internal static GameObject RootOf(Object o) =>
            (o as GameObject ?? ((Component)o).gameObject).transform.root.gameObject;

        /// <summary>Runs build with every Awake held back until it ends, as when Unity loads a scene.</summary>
        public static void Build(Action build)
        {
            building++;
            try { build(); }
            finally { building--; }
            if (building == 0) Wake();
        }

        /// <summary>Builds a prefab template: an asset, never in the scene, never awake.</summary>
        public static GameObject Template(string path, Func<GameObject> build)
        {
            templates++; building++;
            GameObject g;
            try { g = build(); }
            finally { templates--; building--; }
            pending.RemoveAll(c => c.gameObject.template);
            if (path != null) Prefabs[path] = g;
            return g;
        }

        static void Wake()
        {
            while (pending.Count > 0)
            {
                Component c = pending[0];
                pending.RemoveAt(0);
                if (c is MonoBehaviour mb && !mb.destroyed && !mb.awoken && mb.gameObject.activeInHierarchy) Enable(mb);
            }
        }

        static void Enable(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake", null); }
            if (mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy) Send(mb, "OnEnable", null);
        }

        internal static void Added(Component c)
        {
            if (building > 0) { pending.Add(c); return; }
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy && !c.gameObject.template) Enable(mb);
        }

        internal static void ActiveChanged(GameObject g, bool nowActive)
        {
            if (g.template || building > 0) return;
            foreach (GameObject o in Affected(g))
                foreach (MonoBehaviour mb in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (nowActive) { if (!o.activeInHierarchy) break; Enable(mb); continue; }
                    mb.StopAllCoroutines();
                    if (mb.awoken && mb.enabled) Send(mb, "OnDisable", null);
                }
        }

        static IEnumerable<GameObject> Affected(GameObject g)
        {
            yield return g;
            foreach (Transform c in g.transform.children.ToList())
                if (c.gameObject.active)
                    foreach (GameObject o in Affected(c.gameObject)) yield return o;
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, object value)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo[] found))
            {
                var list = new List<MethodInfo>();
                for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && !list.Any(o => o.GetBaseDefinition() == m.GetBaseDefinition())));
                methods[(type, name)] = found = list.ToArray();
            }
            return found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                // a number passed to a wider number parameter (int to float), as reflection's Invoke widens it
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 1 && value != null && value.GetType().IsPrimitive && m.GetParameters()[0].ParameterType.IsPrimitive)
                ?? found.FirstOrDefault(m => m.GetParameters().Length == 0)
                ?? found.FirstOrDefault(m => value == null && m.GetParameters().Length == 1 && !m.GetParameters()[0].ParameterType.IsValueType);
        }

        internal static bool Send(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, value);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value });
                if (result is IEnumerator routine && m.ReturnType == typeof(IEnumerator)) StartCoroutine(mb, routine, name);
            }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        internal static bool Send(GameObject g, string name, object value)
        {
            bool found = false;
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                if (!mb.destroyed) found |= Send(mb, name, value);
            return found;
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e.ToString());
        }

        // ---------------------------------------------------------------- coroutines and timers

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            var c = new Coroutine { owner = owner, method = method, root = routine };
            c.stack.Push(routine);
            owner.coroutines.Add(c);
            c.Resume();
            return c;
        }

        internal static void DelayedCall(float time, Action call) => delayed.Add((Time.time + time, call));

        // ---------------------------------------------------------------- cloning

        internal static Object Instantiate(Object original)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = null;
            building++;
            try
            {
                clone = CloneTree(source, null, map);
                clone.name = source.name + "(Clone)";
                foreach (var pair in map.ToList())
                    if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
            }
            finally { building--; }
            if (building == 0) Wake();
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Only tag, layer, active flag and each transform's local position, scale and rotation
            // are copied. Other Transform or RectTransform state starts fresh, unlike Unity's
            // Instantiate, which copies it.
            var g = new GameObject(source.name, source.transform is RectTransform ? new RectTransform() : null)
            { tag = source.tag, layer = source.layer, active = source.active };
            map[source] = g;
            map[source.transform] = g.transform;
            g.transform.localPosition = source.transform.localPosition;
            g.transform.localScale = source.transform.localScale;
            g.transform.localEulerAngles = source.transform.localEulerAngles;
            if (parent != null) g.transform.SetParent(parent, false);
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, g.transform, map);
            return g;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (!engineType && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (engineType && f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
                    if (Copy(f.GetValue(from), f.FieldType, map, engineType, out object value)) f.SetValue(to, value);
                }
            }
        }

        static bool Copy(object value, Type type, Dictionary<Object, Object> map, bool any, out object result)
        {
            result = value;
            if (value == null || value is string || type.IsPrimitive || type.IsEnum) return true;
            if (value is Object o) { result = map.TryGetValue(o, out Object mapped) ? mapped : o; return true; }
            if (value is Array a)
            {
                Type e = type.GetElementType();
                Array copy = Array.CreateInstance(e, a.Length);
                for (int i = 0; i < a.Length; i++) { Copy(a.GetValue(i), e, map, any, out object v); copy.SetValue(v, i); }
                result = copy;
                return true;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type e = type.GetGenericArguments()[0];
                var copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) { Copy(item, e, map, any, out object v); copy.Add(v); }
                result = copy;
                return true;
            }
            bool serializable = type.GetCustomAttribute<SerializableAttribute>() != null;
            // The game's [Serializable] structs are copied field by field like its classes, so references inside them point into the clone.
            if (type.IsValueType && (!serializable || type.Assembly == typeof(object).Assembly)) return true;
            if (serializable && (type.IsValueType || type.GetConstructor(Type.EmptyTypes) != null))
            {
                object copy = Activator.CreateInstance(type);
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public))
                    if (Copy(f.GetValue(value), f.FieldType, map, any, out object v)) f.SetValue(copy, v);
                result = copy;
                return true;
            }
            return any;
        }

        // ---------------------------------------------------------------- destroying and scenes

        internal static void Destroy(Object o)
        {
            if (o is null || o.destroyed || doomed.Contains(o)) return;
            // Destroying a prefab template is silently ignored, where Unity logs an error refusing
            // to destroy an asset.
            if (o is GameObject g && g.template) return;
            doomed.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is Component c)
            {
                if (c is MonoBehaviour mb) Kill(mb);
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            foreach (Transform t in g.transform.Walk().Reverse().ToList())
            {
                foreach (MonoBehaviour mb in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Kill(mb);
                foreach (Component comp in t.gameObject.components) comp.destroyed = true;
                t.gameObject.destroyed = true;
            }
            g.transform.parent?.children.Remove(g.transform);
        }

        static void Kill(MonoBehaviour mb)
        {
            mb.StopAllCoroutines();
            if (mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy) Send(mb, "OnDisable", null);
            if (mb.awoken) Send(mb, "OnDestroy", null);
        }

        internal static void LoadScene(string name) => nextScene = name;

        /// <summary>Destroys what was asked to go and loads a scene that was asked for.</summary>
        public static void Flush()
        {
            while (doomed.Count > 0)
            {
                Object o = doomed[0];
                doomed.RemoveAt(0);
                DestroyNow(o);
            }
            all.RemoveAll(g => g.destroyed);
            if (nextScene == null) return;
            string scene = nextScene;
            nextScene = null;
            foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.keep)) DestroyNow(g);
            all.RemoveAll(g => g.destroyed);
            activeScene = scene;
            OnSceneLoaded?.Invoke(scene);
            Build(() => SceneBuilder?.Invoke(scene));
        }

        // ---------------------------------------------------------------- the frame

        public static void Step(float dt)
        {
            Flush();
            frame++;
            Time.Advance(dt);
            Physics2D.Step();
            // FixedUpdate runs exactly once per step, after the physics step; Unity runs it on a
            // fixed timestep, zero or more times per frame.
            foreach (MonoBehaviour mb in Behaviours()) Send(mb, "FixedUpdate", null);
            foreach (MonoBehaviour mb in Behaviours())
                if (!mb.started && Running(mb)) { mb.started = true; Send(mb, "Start", null); }
            foreach (MonoBehaviour mb in Behaviours())
                if (mb.started && Running(mb)) Send(mb, "Update", null);
            Input.Clear();
            foreach (MonoBehaviour mb in Behaviours())
                foreach (Coroutine c in mb.coroutines.ToList())
                    if (!c.done && c.frame < frame && Running(mb) && c.Ready()) c.Resume();
            foreach (var call in delayed.Where(d => d.time <= Time.time).ToList())
            {
                delayed.Remove(call);
                try { call.call(); } catch (Exception e) { Report(e); }
            }
            try { OnFrame?.Invoke(Time.deltaTime); } catch (Exception e) { Report(e); }
            foreach (MonoBehaviour mb in Behaviours()) Send(mb, "LateUpdate", null);
            Flush();
            PlayerPrefs.Flush();
        }

        /// <summary>Runs frames at 60 a second for the given time, or until the game quits.</summary>
        public static void Run(float seconds)
        {
            // Frames are a fixed 1/60 s, unlike Unity's varying frame time. For example, Run(1) is
            // 60 steps, and anything under 1/120 s rounds to no step at all.
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n && !Application.isQuitRequested; i++) Step(1f / 60f);
        }

        static bool Running(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;

        static List<MonoBehaviour> Behaviours() =>
            all.Where(g => !g.destroyed && !g.template && g.activeInHierarchy)
               .SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(mb => mb.awoken && mb.enabled).ToList();

        /// <summary>Every active object of the scene, in creation order, for the host's screen.</summary>
        public static List<GameObject> Objects() => Live().Where(g => g.activeInHierarchy).ToList();
    }
}
