// Stand-in for Unity (not the engine): the host's side. It runs frames (fixed steps, Start, Update,
// Invokes, coroutines, delayed destroys, scene loads), builds registered scenes and makes prefabs.
// There is no rendering, physics simulation, animation playback or input here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal sealed class Invocation
        {
            public MonoBehaviour Target;
            public string Method;
            public double Due;
        }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<Behaviour> toStart = new List<Behaviour>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static string pendingScene;
        private static bool building;
        private static double clock;
        internal static double realTime;
        private static double fixedClock;
        private static int frameCount;

        /// <summary>Registers the code that builds a scene's objects when it is loaded by name.</summary>
        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>A GameObject held outside the scene, as a prefab asset: no messages, not found.</summary>
        public static GameObject NewPrefab(string name)
        {
            GameObject go = new GameObject(name);
            roots.Remove(go);
            go.isPrefab = true;
            return go;
        }

        /// <summary>Runs one frame of the given real length.</summary>
        public static void Frame(float seconds = 0.02f)
        {
            frameCount++;
            realTime += seconds;
            double scaled = Exact(seconds) * Exact(Time.timeScale);
            RunStarts();
            fixedClock += scaled;
            // Every fixed step that fits is run, however long the frame. Unity caps the time one
            // frame may add with Time.maximumDeltaTime, so a long frame there runs fewer
            // FixedUpdates.
            while (fixedClock >= Exact(Time.fixedDeltaTime) - 1e-7)
            {
                fixedClock -= Exact(Time.fixedDeltaTime);
                Time.deltaTime = Time.fixedDeltaTime;
                foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "FixedUpdate");
            }
            Time.deltaTime = (float)scaled;
            clock += scaled;
            Time.timeSinceLevelLoad += (float)scaled;
            RunStarts();
            foreach (Behaviour b in Behaviours()) if (b.started && b.isActiveAndEnabled) Call(b, "Update");
            foreach (Invocation i in invokes.Where(i => i.Due <= clock + 1e-9).ToArray())
            {
                if (!invokes.Remove(i) || i.Target == null) continue;
                Call(i.Target, i.Method);
            }
            foreach (Coroutine c in coroutines.ToArray()) Resume(c);
            foreach (KeyValuePair<Object, double> d in destroys.Where(d => d.Value <= clock + 1e-9).ToArray())
            {
                destroys.Remove(d);
                DestroyNow(d.Key);
            }
            if (pendingScene != null) LoadNow();
        }

        /// <summary>Runs frames for the given number of seconds.</summary>
        public static void Run(float seconds, float frame = 0.02f)
        {
            for (int i = 0; i < Math.Round(seconds / frame); i++) Frame(frame);
        }

        /// <summary>Destroys every object, kept ones too, and sets time back, as a fresh start of the program.</summary>
        public static void Reset()
        {
            pendingScene = null;
            for (int n = 0; n < 10 && roots.Count > 0; n++)
            {
                foreach (GameObject go in roots.OrderBy(g => g.keptOnLoad).ToArray())
                {
                    try { DestroyNow(go); }
                    catch (Exception e) { Debug.Log(e); }
                    roots.Remove(go);
                }
            }
            invokes.Clear();
            coroutines.Clear();
            destroys.Clear();
            toStart.Clear();
            scenes.Clear();
            clock = fixedClock = realTime = 0;
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = 0;
        }

        /// <summary>Loads a registered scene now, as the host does for the first scene.</summary>
        public static void LoadScene(string name)
        {
            RequestScene(name);
            LoadNow();
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new InvalidOperationException("Scene '" + name + "' is not registered");
            pendingScene = name;
        }

        // The scene's objects are all built first, then woken (Awake, OnEnable), as a loaded scene is.
        private static void LoadNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.Where(g => !g.keptOnLoad).ToArray()) DestroyNow(go);
            Time.timeSinceLevelLoad = 0;
            GameObject[] before = roots.ToArray();
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in roots.Except(before).ToArray())
                foreach (GameObject g in go.Tree(false).Where(g => g.activeInHierarchy).ToArray())
                    foreach (Component c in g.components.ToArray()) Wake(c);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return roots.ToArray().SelectMany(r => r.Tree(true));
        }

        private static Behaviour[] Behaviours()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
        }

        private static void RunStarts()
        {
            while (toStart.Count > 0)
            {
                Behaviour[] batch = toStart.ToArray();
                toStart.Clear();
                foreach (Behaviour b in batch)
                {
                    if (b.started || b.destroyed) continue;
                    if (!b.isActiveAndEnabled) continue;
                    b.started = true;
                    Call(b, "Start");
                }
            }
        }

        // Awake on first activation, then OnEnable, and a Start before the first Update.
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b.destroyed || building) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            if (b.enabled && b.gameObject.activeInHierarchy)
            {
                Call(b, "OnEnable");
                if (!b.started && !toStart.Contains(b)) toStart.Add(b);
            }
        }

        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (was == now || building) return;
            if (now) foreach (Behaviour b in Subtree(go)) Wake(b);
            else Disable(go);
        }

        // OnDisable for the behaviours that go's deactivation turns off; their coroutines stop.
        internal static void Disable(GameObject go)
        {
            if (building) return;
            foreach (Behaviour b in Subtree(go))
            {
                if (!b.awoken || !b.enabled) continue;
                Call(b, "OnDisable");
                (b as MonoBehaviour)?.StopAllCoroutines();
            }
        }

        // The object and the descendants that are on with it.
        private static Behaviour[] Subtree(GameObject go)
        {
            return go.Tree(false).SelectMany(g => g.components).OfType<Behaviour>().ToArray();
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time)
        {
            invokes.Add(new Invocation { Target = target, Method = method, Due = clock + Exact(time) });
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { Owner = owner, Routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Resume(Coroutine c)
        {
            if (c.Stopped || c.Owner == null) { coroutines.Remove(c); return; }
            if (frameCount < c.ResumeFrame || clock + 1e-9 < c.ResumeAt) return;
            if (c.Until != null && !c.Until()) return;
            Step(c);
        }

        private static void Step(Coroutine c)
        {
            if (!c.Routine.MoveNext() || c.Stopped) { coroutines.Remove(c); return; }
            object y = c.Routine.Current;
            c.ResumeFrame = frameCount + 1;
            c.ResumeAt = 0;
            c.Until = null;
            // Any other yielded value is treated like null and resumes on the next frame. A
            // yielded IEnumerator or Coroutine is not waited for, whereas Unity runs a yielded
            // IEnumerator as a nested routine and waits for a yielded coroutine to finish.
            // WaitForEndOfFrame and WaitForFixedUpdate also do not resume at their own points.
            if (y is WaitForSeconds) c.ResumeAt = clock + Exact(((WaitForSeconds)y).Seconds);
            if (y is WaitUntil) c.Until = ((WaitUntil)y).Predicate;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, clock + Exact(t)));
        }

        // A float time as the decimal it was written as (0.02f is 0.02), so frame lengths add up to a wait exactly.
        private static double Exact(float t) { return (double)(decimal)t; }

        // OnDisable then OnDestroy, children too, as at the end of a frame.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                Behaviour b = c as Behaviour;
                if (b != null && b.awoken && b.isActiveAndEnabled) Call(b, "OnDisable");
                if (b != null && b.awoken) Call(b, "OnDestroy");
                c.gameObject.components.Remove(c);
                Forget(c);
                return;
            }
            if (go.activeSelf) go.SetActive(false);
            GameObject[] tree = go.Tree(true).ToArray();
            foreach (GameObject g in tree)
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToArray())
                    if (b.awoken) Call(b, "OnDestroy");
            Transform p = go.transform.parent;
            if (p != null) p.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                foreach (Component c in g.components) Forget(c);
            }
        }

        private static void Forget(Component c)
        {
            c.destroyed = true;
            invokes.RemoveAll(i => i.Target == c);
            coroutines.RemoveAll(co => co.Owner == c);
            toStart.Remove(c as Behaviour);
        }

        internal static void Call(Behaviour b, string name) { Invoke(b, name, null, false); }

        internal static void Send(GameObject go, string name, object value, bool hasArg)
        {
            bool found = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour) found |= Invoke((Behaviour)c, name, value, hasArg);
            // A missing receiver is only logged with Debug.Log here, while Unity's SendMessage
            // with its default RequireReceiver option reports it as an error.
            if (!found) Debug.Log("SendMessage " + name + " has no receiver!");
        }

        // Finds the method on the most derived class first, then its bases, private ones included.
        private static bool Invoke(Behaviour b, string name, object value, bool hasArg)
        {
            if (!(b is MonoBehaviour) || b.destroyed) return false;
            Type type = b.GetType();
            string key = type.FullName + "." + name + "/" + hasArg;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (hasArg ? 1 : 0));
                methods[key] = m;
            }
            if (m == null) return false;
            try { m.Invoke(b, m.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        // Instantiate: a deep copy whose references into the original hierarchy point into the copy.
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component) CopyFields((Component)pair.Key, (Component)pair.Value, map);
            if (position.HasValue) copy.transform.position = position.Value;
            if (rotation.HasValue) copy.transform.rotation = rotation.Value;
            copy.isPrefab = false;
            roots.Add(copy);
            ActiveChanged(copy, false);
            return (T)map[original];
        }

        private static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(source.name);
            roots.Remove(g);
            g.isPrefab = parent == null;
            g.tag = source.tag;
            g.SetActiveSilently(source.activeSelf);
            map[source] = g;
            map[source.transform] = g.transform;
            Transform t = g.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = source.transform.localPosition;
            t.localRotation = source.transform.localRotation;
            t.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = g;
                g.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children) CopyTree(child.gameObject, t, map);
            return g;
        }

        private static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour) ((Behaviour)to).SetEnabledSilently(((Behaviour)from).enabled);
            bool own = from.GetType().Assembly == typeof(Engine).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // For game scripts, only public fields and fields marked SerializeField are
                    // copied. Public fields marked NonSerialized are still copied here, while
                    // Unity's Instantiate leaves them at their defaults.
                    if (!own && !f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    object v = f.GetValue(from);
                    bool ok;
                    object c = CopyValue(v, f.FieldType, map, out ok);
                    if (ok) f.SetValue(to, c);
                }
            }
        }

        private static object CopyValue(object v, Type type, Dictionary<Object, Object> map, out bool ok)
        {
            ok = true;
            if (v == null || type.IsValueType || v is string) return v;
            if (v is Object)
            {
                Object mapped;
                return map.TryGetValue((Object)v, out mapped) ? mapped : v;
            }
            if (type.IsArray)
            {
                Array a = (Array)v;
                Array r = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) r.SetValue(CopyValue(a.GetValue(i), type.GetElementType(), map, out ok), i);
                return r;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList r = (IList)Activator.CreateInstance(type);
                foreach (object item in (IList)v) r.Add(CopyValue(item, type.GetGenericArguments()[0], map, out ok));
                return r;
            }
            // Fields of other types, such as plain Serializable classes, are not copied, and the
            // clone keeps what its constructor set; Unity copies the contents of Serializable
            // class fields on Instantiate.
            ok = false;
            return null;
        }
    }
}
