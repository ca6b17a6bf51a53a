// Stand-in for the Unity engine's player loop: the members that let a host program drive the scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the engine loop in frames of one fixed step: Start, FixedUpdate, physics, mouse,
    /// Update, invokes and coroutines, then end-of-frame destroys and scene loads. Members here
    /// are not part of the engine's API: a host calls them to drive it.
    /// </summary>
    public static class EngineHost
    {
        internal class Pending
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public float due;
            public long frame;
        }

        internal static List<GameObject> Objects;
        internal static List<Pending> Invokes;
        internal static List<Pending> coroutines;
        static List<Object> toDestroy;
        static Dictionary<int, Action> scenes;
        static Dictionary<(Type, string, int), MethodInfo> methods;
        static HashSet<string> errors;
        static HashSet<(Collider, Collider)> contacts;
        static int building;
        static KeyCode keyPressed;
        static bool mouseHeld, mousePressed;
        static GameObject mouseTarget;
        internal static int SceneToLoad;

        public static List<string> Output;
        public static bool Online;
        public static bool Quitting;

        static EngineHost()
        {
            Init();
        }

        /// <summary>The engine's first state.</summary>
        static void Init()
        {
            Objects = new List<GameObject>();
            Invokes = new List<Pending>();
            coroutines = new List<Pending>();
            toDestroy = new List<Object>();
            scenes = new Dictionary<int, Action>();
            methods = new Dictionary<(Type, string, int), MethodInfo>();
            errors = new HashSet<string>();
            contacts = new HashSet<(Collider, Collider)>();
            PlayerPrefs.values = new SortedDictionary<string, object>(StringComparer.Ordinal);
            Output = new List<string>();
            SceneToLoad = -1;
            Online = true;
        }

        public static IEnumerable<GameObject> Roots
        {
            get { return Objects.Where(g => g.transform.parent == null).ToList(); }
        }

        public static void Print(string line)
        {
            Output.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>
        /// As a fresh process: every object goes, every static field of this assembly but constants
        /// and strings (the scripts' singletons, the stand-ins' state, time, input) is cleared, and
        /// the engine takes its first state.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject g in Objects)
            {
                g.destroyed = true;
            }
            foreach (Type t in typeof(EngineHost).Assembly.GetTypes())
            {
                if (t.IsGenericTypeDefinition || t.Name.StartsWith("<"))
                {
                    continue;
                }
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (!f.IsLiteral && !f.IsInitOnly && f.FieldType != typeof(string))
                    {
                        f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
                    }
                }
            }
            Init();
        }

        public static void RegisterScene(int buildIndex, Action builder)
        {
            scenes[buildIndex] = builder;
        }

        public static void SetTouch(float x, float y)
        {
            Input.finger = new Touch { position = new Vector2(x, y) };
        }

        public static void ReleaseTouch()
        {
            Input.finger = null;
        }

        /// <summary>Presses the mouse at a screen point, or drags it there while held.</summary>
        public static void SetMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            mousePressed |= !mouseHeld;
            mouseHeld = true;
        }

        public static void ReleaseMouse()
        {
            mouseHeld = false;
            mouseTarget = null;
        }

        public static void PressKey(KeyCode key)
        {
            keyPressed = key;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.Step); i > 0 && !Quitting; i--)
            {
                Step();
            }
        }

        /// <summary>One frame of one fixed step.</summary>
        public static void Step()
        {
            // Each frame here lasts exactly one Time.Step and runs FixedUpdate once, while Unity's
            // frames vary in length and may run FixedUpdate zero or several times.
            Time.frames++;
            Input.keyDown = keyPressed;
            keyPressed = KeyCode.None;
            RunStarts();
            ForScripts(s => Call(s, "FixedUpdate"));
            Physics();
            Mouse();
            RunStarts();
            ForScripts(s => Call(s, "Update"));
            foreach (Pending p in Invokes.Where(p => Time.time >= p.due - 1e-4f).ToList())
            {
                if (Invokes.Remove(p) && p.owner)
                {
                    Call(p.owner, p.method);
                }
            }
            foreach (Pending p in coroutines.Where(p => p.frame < Time.frames && Time.time >= p.due - 1e-4f).ToList())
            {
                if (coroutines.Remove(p) && p.owner && p.owner.gameObject.activeInHierarchy)
                {
                    Advance(p);
                }
            }
            EndOfFrame();
            Input.keyDown = KeyCode.None;
        }

        /// <summary>Calls a script method (private too) on every script of every active object.</summary>
        public static void SendToAll(string method, params object[] args)
        {
            ForScripts(s => Call(s, method, args), true);
        }

        public static IEnumerable<string> PrefsLines()
        {
            return PlayerPrefs.values.Select(kv => (kv.Value is int ? "int " : kv.Value is float ? "float " : "string ")
                + kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
        }

        public static void SavePrefs(string path)
        {
            File.WriteAllLines(path, PrefsLines());
        }

        /// <summary>Reads the lines that SavePrefs writes; a missing file is an empty store.</summary>
        public static void LoadPrefs(string path)
        {
            if (!File.Exists(path))
            {
                return;
            }
            foreach (string line in File.ReadAllLines(path))
            {
                int space = line.IndexOf(' ');
                int eq = line.IndexOf(" = ", StringComparison.Ordinal);
                if (space < 0 || eq < space)
                {
                    continue;
                }
                string type = line.Substring(0, space), key = line.Substring(space + 1, eq - space - 1), value = line.Substring(eq + 3);
                if (type == "int")
                {
                    PlayerPrefs.SetInt(key, int.Parse(value, CultureInfo.InvariantCulture));
                }
                else if (type == "float")
                {
                    PlayerPrefs.SetFloat(key, float.Parse(value, CultureInfo.InvariantCulture));
                }
                else
                {
                    PlayerPrefs.SetString(key, value);
                }
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            toDestroy.Add(obj);
        }

        /// <summary>Awake for the scripts of go's subtree that are active and not yet awake; held back while a scene builder runs.</summary>
        internal static void Wake(GameObject go)
        {
            if (building > 0 || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToList())
            {
                if (!c.awoken && c is MonoBehaviour)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                Wake(child.gameObject);
            }
        }

        internal static void StopInactiveCoroutines()
        {
            coroutines.RemoveAll(p => !p.owner || !p.owner.gameObject.activeInHierarchy);
        }

        /// <summary>Runs a coroutine up to its next yield and schedules the rest.</summary>
        internal static void Advance(Pending p)
        {
            try
            {
                if (!p.routine.MoveNext())
                {
                    return;
                }
            }
            catch (Exception e)
            {
                LogOnce(e, p.owner.GetType().Name);
                return;
            }
            p.frame = Time.frames;
            // Only WaitForSeconds sets a delay: any other yielded value, such as a Coroutine from
            // StartCoroutine, resumes on the next frame, whereas Unity waits for such a coroutine
            // to finish.
            p.due = Time.time + (p.routine.Current is WaitForSeconds w ? w.seconds : 0);
            if (p.owner && p.owner.gameObject.activeInHierarchy)
            {
                coroutines.Add(p);
            }
        }

        /// <summary>Deep-copies a tree, re-pointing every reference inside it at the copies.</summary>
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            building++;
            GameObject root;
            try
            {
                root = CopyTree(original, null, map);
                foreach (KeyValuePair<object, object> pair in map.Where(kv => kv.Key is Component && !(kv.Key is Transform)).ToList())
                {
                    for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                    {
                        foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            // Every instance field is copied, private and unserialized ones too,
                            // and a list, or an array of anything but engine objects, is shared
                            // with the original, whereas Unity's Instantiate copies only
                            // serialized fields and gives the clone its own lists.
                            f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            finally
            {
                building--;
            }
            root.name = original.name + "(Clone)";
            root.transform.localPosition = position;
            root.transform.localRotation = rotation;
            Wake(root);
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(src.name) { tag = src.tag, active = src.active };
            map[src] = go;
            map[src.transform] = go.transform;
            if (parent != null)
            {
                go.transform.SetParent(parent);
            }
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localScale = src.transform.localScale;
            go.transform.localRotation = src.transform.localRotation;
            foreach (Component c in src.components.Where(c => !(c is Transform)))
            {
                Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.gameObject = go;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                CopyTree(child.gameObject, go.transform, map);
            }
            return go;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object && map.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                Array b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++)
                {
                    b.SetValue(Remap(b.GetValue(i), map), i);
                }
                return b;
            }
            return value;
        }

        static void RunStarts()
        {
            List<Component> ready;
            while ((ready = Scripts().Where(s => !s.started).ToList()).Count > 0)
            {
                foreach (Component s in ready)
                {
                    s.started = true;
                    Call(s, "Start");
                }
            }
        }

        /// <summary>Awake scripts that are enabled on active objects, in creation order.</summary>
        static IEnumerable<Component> Scripts(bool disabledToo = false)
        {
            // Objects are visited in the order they were created, while Unity gives no fixed order
            // between objects.
            return Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components)
                .Where(c => c is MonoBehaviour m && m.awoken && !m.destroyed && (disabledToo || m.enabled)).ToList();
        }

        static void ForScripts(Action<Component> action, bool disabledToo = false)
        {
            foreach (Component s in Scripts(disabledToo))
            {
                if (s && s.gameObject.activeInHierarchy && (disabledToo || ((Behaviour)s).enabled))
                {
                    action(s);
                }
            }
        }

        static void SendTo(GameObject go, string method, params object[] args)
        {
            foreach (Component c in go.components.Where(c => c is MonoBehaviour).ToList())
            {
                Call(c, method, args);
            }
        }

        /// <summary>Calls a method found by name; an exception is logged once per message and the loop goes on.</summary>
        static void Call(Component target, string name, params object[] args)
        {
            (Type, string, int) key = (target.GetType(), name, args.Length);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = target.GetType(); m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(mi => mi.Name == name && mi.GetParameters().Length == args.Length);
                }
                methods[key] = m;
            }
            try
            {
                m?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                // Unity logs every exception it catches, but here a repeat with the same type,
                // message and place prints nothing.
                LogOnce(e.InnerException, target.GetType().Name + "." + name);
            }
        }

        static void LogOnce(Exception e, string where)
        {
            string message = e.GetType().Name + ": " + e.Message + " (" + where + ")";
            if (errors.Add(message))
            {
                Print("Exception: " + message);
            }
        }

        /// <summary>Moves dynamic bodies, then sends trigger enter and exit for overlaps that begin or end.</summary>
        static void Physics()
        {
            // Unlike Unity's 2D physics, no gravity, drag or collision response applies here:
            // dynamic bodies only move by their velocity.
            foreach (Rigidbody2D rb in Object.FindObjectsOfType<Rigidbody2D>().Where(r => r.bodyType == RigidbodyType2D.Dynamic))
            {
                rb.transform.position = rb.transform.position + (Vector3)(rb.velocity * Time.Step);
            }
            List<Collider> live = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    // Any two enabled colliders that overlap make a contact, with no Rigidbody or
                    // trigger flag needed as in Unity; colliders on one object or on an ancestor
                    // line are skipped.
                    if (live[i].Overlaps(live[j]) && !Related(live[i].transform, live[j].transform))
                    {
                        now.Add((live[i], live[j]));
                    }
                }
            }
            // A contact that an earlier message in this step switched off is not reported.
            foreach ((Collider a, Collider b) in now.Where(p => !contacts.Contains(p)).ToList())
            {
                if (Live(a) && Live(b))
                {
                    SendTo(a.gameObject, "OnTriggerEnter", b);
                }
                if (Live(a) && Live(b))
                {
                    SendTo(b.gameObject, "OnTriggerEnter", a);
                }
            }
            foreach ((Collider a, Collider b) in contacts.Where(p => !now.Contains(p)).ToList())
            {
                if (live.Contains(a) && live.Contains(b))
                {
                    SendTo(a.gameObject, "OnTriggerExit", b);
                    SendTo(b.gameObject, "OnTriggerExit", a);
                }
            }
            contacts = now;
        }

        static bool Live(Collider c)
        {
            return c && c.enabled && c.gameObject.activeInHierarchy;
        }

        static bool Related(Transform a, Transform b)
        {
            for (Transform t = a; t != null; t = t.parent)
            {
                if (t == b)
                {
                    return true;
                }
            }
            for (Transform t = b.parent; t != null; t = t.parent)
            {
                if (t == a)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>A press sends OnMouseDown to the object whose collider holds the point; a held button sends OnMouseDrag.</summary>
        static void Mouse()
        {
            if (mousePressed)
            {
                mousePressed = false;
                Camera cam = Camera.main;
                Vector3 p = cam ? cam.ScreenToWorldPoint(Input.mousePosition) : Input.mousePosition;
                // Unity casts a ray from the camera and takes the nearest collider it hits, but
                // here a collider only has to hold the point in the x-y plane, and the first
                // object with an OnMouseDown method wins, else the first hit.
                List<GameObject> hits = Object.FindObjectsOfType<Collider>().Where(c => c.enabled && c.Contains(p)).Select(c => c.gameObject).ToList();
                mouseTarget = hits.FirstOrDefault(g => g.components.Any(c => c.GetType().GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) != null))
                    ?? hits.FirstOrDefault();
                if (mouseTarget)
                {
                    SendTo(mouseTarget, "OnMouseDown");
                }
            }
            else if (mouseHeld && mouseTarget && mouseTarget.activeInHierarchy)
            {
                SendTo(mouseTarget, "OnMouseDrag");
            }
        }

        static void EndOfFrame()
        {
            foreach (Object o in toDestroy.ToList())
            {
                if (o is GameObject g)
                {
                    Remove(g);
                }
                else if (o is Component c && c.gameObject != null)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            toDestroy.Clear();
            if (SceneToLoad >= 0)
            {
                int n = SceneToLoad;
                SceneToLoad = -1;
                foreach (GameObject g in Roots.Where(g => !g.keep))
                {
                    Remove(g);
                }
                building++;
                try
                {
                    scenes[n]();
                }
                finally
                {
                    building--;
                }
                foreach (GameObject g in Roots)
                {
                    Wake(g);
                }
            }
            Invokes.RemoveAll(p => !p.owner);
            StopInactiveCoroutines();
        }

        /// <summary>Destroys a GameObject with its children and components.</summary>
        static void Remove(GameObject g)
        {
            if (g.destroyed)
            {
                return;
            }
            foreach (Transform child in g.transform.children.ToList())
            {
                Remove(child.gameObject);
            }
            g.transform.parent?.children.Remove(g.transform);
            g.destroyed = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            Objects.Remove(g);
        }
    }
}
