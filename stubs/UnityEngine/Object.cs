// Stand-in for the Unity engine's object model: Object, GameObject, Component, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Compares equal to null and converts to false once destroyed, as the engine's objects do.
    /// </summary>
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = !a;
            bool bNull = !b;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other) || (other == null && !this);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>Takes effect at the end of the frame: a GameObject with its children, or one component.</summary>
        public static void Destroy(Object obj)
        {
            EngineHost.QueueDestroy(obj);
        }

        /// <summary>Keeps the root of the object's GameObject across scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go)
            {
                go.transform.root.gameObject.keep = true;
            }
        }

        /// <summary>Deep-copies a GameObject tree as a new root at the given world position.</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)(Object)EngineHost.Copy(original as GameObject, position, rotation);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            return FindObjectsOfType(type).FirstOrDefault();
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        /// <summary>Components of the type (or a subclass) on active objects, in creation order.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            return EngineHost.Objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && c).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        /// <summary>A new active root object that joins the current scene.</summary>
        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            EngineHost.Objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Activating wakes the scripts that are now active in the hierarchy; deactivating stops the
        /// coroutines of the scripts that no longer are.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (value)
            {
                EngineHost.Wake(this);
            }
            else
            {
                EngineHost.StopInactiveCoroutines();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            EngineHost.Wake(this);
            return c;
        }

        /// <summary>The first component of type T or a subclass, or null.</summary>
        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault(c => (c as Component));
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().Where(c => (c as Component)).ToArray();
        }

        public static GameObject Find(string name)
        {
            return EngineHost.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return EngineHost.Objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        /// <summary>The name of the component's GameObject.</summary>
        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public string tag
        {
            get { return gameObject.tag; }
            set { gameObject.tag = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    /// <summary>
    /// Script base class: the engine loop finds its callbacks (Awake, Start, Update, FixedUpdate,
    /// OnTriggerEnter, ...) by name, private ones included.
    /// </summary>
    public class MonoBehaviour : Behaviour
    {
        public static void print(object message)
        {
            Debug.Log(message);
        }

        /// <summary>Calls the named method after that much game time, unless this is destroyed first.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.Invokes.Add(new EngineHost.Pending { owner = this, method = methodName, due = Time.time + time });
        }

        public void CancelInvoke(string methodName)
        {
            EngineHost.Invokes.RemoveAll(p => p.owner == this && p.method == methodName);
        }

        /// <summary>Runs the iterator at once up to its first yield; an inactive object logs an error instead.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            EngineHost.Pending p = new EngineHost.Pending { owner = this, routine = routine };
            EngineHost.Advance(p);
            return new Coroutine();
        }

        public void StopAllCoroutines()
        {
            EngineHost.coroutines.RemoveAll(p => p.owner == this);
        }
    }

    public sealed class Coroutine
    {
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
