// Stand-in for the Unity engine's built-in components: camera, colliders, rigidbodies, audio, animator, sprite.
using System;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Screen and world points map one to one, with the camera's x and y as the offset.
    /// </summary>
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f;

        /// <summary>The enabled Camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                return EngineHost.Objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            return new Vector3(p.x + transform.position.x, p.y + transform.position.y, p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            return new Vector3(p.x - transform.position.x, p.y - transform.position.y, p.z);
        }
    }

    /// <summary>A trigger shape in the x-y plane around its object's position.</summary>
    public abstract class Collider : Component
    {
        public bool enabled = true;

        /// <summary>Half width and half height of the bounding rectangle; radius for a circle.</summary>
        internal abstract Vector2 Extents();

        internal virtual bool Overlaps(Collider other)
        {
            Vector3 a = transform.position;
            Vector3 b = other.transform.position;
            Vector2 ea = Extents();
            Vector2 eb = other.Extents();
            if (other is SphereCollider)
            {
                // Box or circle against a circle: the nearest point of this shape to the centre.
                float dx = Math.Max(Math.Abs(b.x - a.x) - (this is SphereCollider ? 0 : ea.x), 0);
                float dy = Math.Max(Math.Abs(b.y - a.y) - (this is SphereCollider ? 0 : ea.y), 0);
                float r = eb.x + (this is SphereCollider ? ea.x : 0);
                return dx * dx + dy * dy < r * r;
            }
            if (this is SphereCollider)
            {
                return other.Overlaps(this);
            }
            return Math.Abs(b.x - a.x) < ea.x + eb.x && Math.Abs(b.y - a.y) < ea.y + eb.y;
        }

        internal bool Contains(Vector3 p)
        {
            Vector2 e = Extents();
            Vector3 c = transform.position;
            if (this is SphereCollider)
            {
                return (p.x - c.x) * (p.x - c.x) + (p.y - c.y) * (p.y - c.y) < e.x * e.x;
            }
            return Math.Abs(p.x - c.x) < e.x && Math.Abs(p.y - c.y) < e.y;
        }
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;

        internal override Vector2 Extents()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
            return new Vector2(r, r);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal override Vector2 Extents()
        {
            Vector3 s = transform.lossyScale;
            return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2);
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public enum RigidbodyType2D
    {
        Dynamic,
        Kinematic,
        Static
    }

    public enum ForceMode2D
    {
        Force,
        Impulse
    }

    /// <summary>A dynamic body moves by its velocity each fixed step; forces change the velocity.</summary>
    public class Rigidbody2D : Component
    {
        public RigidbodyType2D bodyType = RigidbodyType2D.Kinematic;
        public float mass = 1f;
        public Vector2 velocity;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            velocity = velocity + force * (mode == ForceMode2D.Force ? Time.Step : 1f) / mass;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool mute;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    /// <summary>Plays nothing: it records the state last played.</summary>
    public class Animator : Behaviour
    {
        public string LastPlayed;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            LastPlayed = stateName;
        }
    }

    /// <summary>A blank placeholder with a name: the art is not part of the scripts.</summary>
    public class Sprite : Object
    {
    }
}
